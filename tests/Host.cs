/*
 * Static harness that resets EngineLoop, builds the desktop or mobile scene, and lets tests reach
 * objects, click, type and press keys by object name. Start must run first in every test. It
 * recreates an empty Desktop folder under a temporary HOME, which the export tests read, and marks
 * the tutorial as seen in PlayerPrefs unless one is asked for. Find sees only active objects,
 * while Get and Text also reach inactive ones.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds the start's scene and gives it input the way the host does.
/// </summary>
public static class Host
{
    public static string Desktop { get; private set; }

    public static void Start(bool mobile = false, bool tutorial = false)
    {
        EngineLoop.Reset();
        EngineLoop.ResourcesFolder = Program.FindResources();
        string home = Path.Combine(Path.GetTempPath(), "piano-tests-home");
        Desktop = Path.Combine(home, "Desktop");
        if (Directory.Exists(Desktop)) Directory.Delete(Desktop, true);
        Directory.CreateDirectory(Desktop);
        Environment.SetEnvironmentVariable("HOME", home);
        Application.isMobilePlatform = mobile;
        if (!tutorial) PlayerPrefs.SetInt(Tutorial.playerPrefsKey, 1);
        Scenes.Register();
        if (mobile) Scenes.BuildMobile(); else Scenes.BuildMain();
        // One Step lets the freshly built scene start before any input arrives.
        EngineLoop.Step();
    }

    public static GameObject Find(string name) => EngineLoop.AllObjects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);

    /// <summary>
    /// Throws if no object has this name; GetComponent gives null when the component is absent.
    /// </summary>
    public static T Get<T>(string name) => EngineLoop.AllObjects.First(o => o.name == name).GetComponent<T>();

    public static Staff Staff => Get<Staff>("Staff");

    public static StaffCursorHandler Cursor => Get<StaffCursorHandler>("Console");

    public static void Click(string name) => EngineLoop.Click(Find(name));

    public static void Type(string name, string text) => EngineLoop.Type(Find(name), text);

    public static string Text(string name)
    {
        GameObject go = EngineLoop.AllObjects.First(o => o.name == name);
        // Prefers an InputField's text and falls back to a Text component, so fields and labels
        // are read the same way.
        return go.GetComponent<InputField>()?.text ?? go.GetComponent<Text>().text;
    }

    /// <summary>
    /// Stepping after the press and again after the release lets a frame see each key state
    /// separately.
    /// </summary>
    public static void Tap(string key)
    {
        EngineLoop.Press(key);
        EngineLoop.Step();
        EngineLoop.Release(key);
        EngineLoop.Step();
    }

    public static string[] Sounded() => EngineLoop.HeardSounds.Select(s => s.clip.name).ToArray();
}
