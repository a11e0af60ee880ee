using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The player: loads the first scene and runs frames at about 60 a second, applying host input
/// read from standard input between frames.
/// </summary>
public static class Program
{
    static int framesToWait;
    static Action afterWait;
    static int soundsPrinted;

    public static void Main(string[] args)
    {
        bool mobile = args.Contains("--mobile");
        int resources = Array.IndexOf(args, "--resources");
        EngineLoop.ResourcesFolder = resources >= 0 ? args[resources + 1] : FindResources();
        Application.isMobilePlatform = mobile;
        if (!mobile) Directory.CreateDirectory(Environment.GetFolderPath(Environment.SpecialFolder.Desktop, Environment.SpecialFolderOption.DoNotVerify));
        Scenes.Register();
        new GameObject("Loader").AddComponent<SceneLoader>().Play();
        EngineLoop.Step();

        var lines = new BlockingCollection<string>();
        var reader = new Thread(() =>
        {
            string line;
            while ((line = Console.ReadLine()) != null) lines.Add(line);
            lines.CompleteAdding();
        });
        reader.IsBackground = true;
        reader.Start();

        Stopwatch clock = Stopwatch.StartNew();
        for (long frame = 1; ; frame++)
        {
            // One event between two frames; a tap's release takes a turn of its own.
            if (framesToWait == 0)
            {
                if (afterWait != null)
                {
                    afterWait();
                    afterWait = null;
                }
                else if (lines.TryTake(out string line))
                {
                    if (line.Trim() == "quit") return;
                    try
                    {
                        Apply(line.Trim());
                    }
                    catch (Exception e)
                    {
                        Console.WriteLine(e.Message);
                    }
                }
                else if (lines.IsCompleted)
                {
                    return;
                }
            }
            EngineLoop.Step();
            for (; soundsPrinted < EngineLoop.HeardSounds.Count; soundsPrinted++)
                Console.WriteLine("heard " + EngineLoop.HeardSounds[soundsPrinted].clip.name);
            if (framesToWait > 0) framesToWait--;
            int ahead = (int)(frame * 1000 / 60 - clock.ElapsedMilliseconds);
            if (ahead > 0) Thread.Sleep(ahead);
        }
    }

    static void Apply(string line)
    {
        string[] parts = line.Split(' ', 2);
        string rest = parts.Length > 1 ? parts[1] : "";
        switch (parts[0])
        {
            case "press": EngineLoop.Press(rest); break;
            case "release": EngineLoop.Release(rest); break;
            case "tap":
                EngineLoop.Press(rest);
                framesToWait = 1;
                afterWait = () => EngineLoop.Release(rest);
                break;
            case "click": EngineLoop.Click(Find(rest)); break;
            case "hold":
                int space = rest.LastIndexOf(' ');
                GameObject held = Find(rest.Substring(0, space));
                EngineLoop.PointerDown(held);
                framesToWait = Frames(rest.Substring(space + 1));
                afterWait = () => EngineLoop.PointerUp(held);
                break;
            case "type":
                string[] field = rest.Split(' ', 2);
                EngineLoop.Type(Find(field[0]), field.Length > 1 ? field[1] : "");
                break;
            case "wait": framesToWait = Frames(rest); break;
            case "show":
                foreach (GameObject go in rest == "" ? EngineLoop.AllObjects.Where(o => o.transform.parent == null && o.activeSelf).ToList() : new[] { Find(rest) }.ToList())
                    Show(go.transform, 0);
                break;
            case "": break;
            default: Console.WriteLine("Unknown input: " + line); break;
        }
    }

    static int Frames(string seconds)
    {
        return Mathf.RoundToInt(float.Parse(seconds, System.Globalization.CultureInfo.InvariantCulture) * 60);
    }

    static GameObject Find(string name)
    {
        GameObject found = EngineLoop.AllObjects.FirstOrDefault(go => go.name == name && go.activeInHierarchy);
        if (found == null) throw new ArgumentException("No active object named " + name);
        return found;
    }

    static void Show(Transform t, int depth)
    {
        string line = new string(' ', depth * 2) + t.name;
        Text text = t.GetComponent<Text>();
        if (text != null) line += " \"" + text.text + "\"";
        InputField field = t.GetComponent<InputField>();
        if (field != null) line += " [" + field.text + "]";
        Image image = t.GetComponent<Image>();
        if (image != null && image.sprite != null) line += " <" + image.sprite.name + ">";
        Console.WriteLine(line);
        foreach (Transform child in t)
        {
            if (child.gameObject.activeSelf) Show(child, depth + 1);
        }
    }

    public static string FindResources()
    {
        foreach (string start in new[] { Directory.GetCurrentDirectory(), AppContext.BaseDirectory })
        {
            for (DirectoryInfo dir = new DirectoryInfo(start); dir != null; dir = dir.Parent)
            {
                string candidate = Path.Combine(dir.FullName, "Assets", "Resources");
                if (Directory.Exists(candidate)) return candidate;
            }
        }
        return Path.Combine("Assets", "Resources");
    }
}
