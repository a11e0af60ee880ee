/*
 * Checks the two keyboard modes by tapping keys and reading which clips started. Octave mode maps
 * a fixed set of thirteen keys onto the current octave. Custom mode uses per-note bindings saved
 * in PlayerPrefs under "keys". Pointer clicks on piano keys, shortcut keys and press-and-hold
 * acceleration are covered too.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

public class KeyTests
{
    /// <summary>
    /// Counts the sounds heard before the tap and returns only the new clip names, so earlier notes
    /// do not leak into the result.
    /// </summary>
    private static string[] Plays(string key)
    {
        int before = EngineLoop.HeardSounds.Count;
        Host.Tap(key);
        return Host.Sounded().Skip(before).ToArray();
    }

    private static void Rebuild()
    {
        // Reloading the Main scene rebuilds its components so they read PlayerPrefs again, as a
        // restart would.
        EngineLoop.LoadScene("Main");
        EngineLoop.Step();
    }

    [Fact]
    public void PointerOnAKeySoundsItUntilReleasedAndLogsIt()
    {
        Host.Start();
        // Console output is captured to check the note ON/OFF log. It is restored in finally so a
        // failure cannot leave later output going into the StringWriter.
        TextWriter original = Console.Out;
        var log = new StringWriter();
        Console.SetOut(log);
        try
        {
            Host.Click("C4");
            EngineLoop.Run(0.5f);
        }
        finally
        {
            Console.SetOut(original);
        }

        HeardSound sound = Assert.Single(EngineLoop.HeardSounds);
        Assert.Equal("C4", sound.clip.name);
        // A finite stop time shows the sound was stopped after release rather than left playing.
        Assert.True(sound.stopTime < float.PositiveInfinity);
        Assert.Contains("Nota ON:C4", log.ToString());
        Assert.Contains("Nota OFF: C4", log.ToString());
        Assert.Empty(EngineLoop.Exceptions);
    }

    [Fact]
    public void OctaveModeMapsKeysAndTheButtonMovesToTheNextOctave()
    {
        Host.Start();
        // In the default octave 4, q plays C4, 2 plays Cs4 and i plays C5, the thirteenth key.
        Assert.Equal(new[] { "C4" }, Plays("q"));
        Assert.Equal(new[] { "Cs4" }, Plays("2"));
        Assert.Equal(new[] { "C5" }, Plays("i"));

        // The button moves from 4 to 5, then wraps around to 3.
        Host.Click("OctaveButton");
        Assert.Equal(new[] { "C5" }, Plays("q"));
        Host.Click("OctaveButton");
        Assert.Equal(new[] { "C3" }, Plays("q"));
        Assert.Empty(EngineLoop.Exceptions);
    }

    [Fact]
    public void CustomKeysRebindSaveRestoreLockAndSwitchBack()
    {
        Host.Start();
        Host.Click("SwitchControlsButton");
        Assert.Null(Host.Find("OctavePanel"));
        Assert.NotNull(Host.Find("CustomKeysPanel"));
        // The default custom bindings make z play C3, E3 and G3 together. The names are sorted
        // because the order they start in is not fixed. The key 2 has no custom binding.
        Assert.Equal(new[] { "C3", "E3", "G3" }, Plays("z").OrderBy(n => n));
        Assert.Empty(Plays("2"));

        // Typing x into the C4 field moves C4 off q and saves the pair "C4,x".
        Host.Type("C4Field", "x");
        Assert.Equal(new[] { "C4" }, Plays("x"));
        Assert.Empty(Plays("q"));
        Assert.Contains("C4,x", PlayerPrefs.GetString("keys"));

        Rebuild();
        Host.Click("SwitchControlsButton");
        Assert.Equal(new[] { "C4" }, Plays("x"));

        // Once locked, the fields stop accepting input, so m never binds while w still plays D4.
        Host.Click("LockKeysToggle");
        Host.Type("D4Field", "m");
        Assert.False(Host.Get<InputField>("D4Field").interactable);
        Assert.Empty(Plays("m"));
        Assert.Equal(new[] { "D4" }, Plays("w"));

        Host.Click("SwitchControlsButton");
        Assert.NotNull(Host.Find("OctavePanel"));
        Assert.Equal(new[] { "C4" }, Plays("q"));
        Assert.Empty(EngineLoop.Exceptions);
    }

    [Fact]
    public void KeysAreSilentWhileAKeyFieldIsSelected()
    {
        Host.Start();
        Host.Click("SwitchControlsButton");
        // While a key field is selected, keys must stay silent so that typing a binding does not
        // play notes.
        EventSystem.current.SetSelectedGameObject(Host.Find("E4Field"));
        Assert.Empty(Plays("q"));

        EventSystem.current.SetSelectedGameObject(null);
        Assert.Equal(new[] { "C4" }, Plays("q"));
    }

    [Fact]
    public void ShortcutsPressButtonsAndHeldButtonsAccelerate()
    {
        Host.Start();
        Host.Tap("return");
        Assert.Equal(PlayAndRecordConsole.StateType.Recording, Host.Get<PlayAndRecordConsole>("Console").Status);
        Host.Tap("return");
        Assert.Equal(PlayAndRecordConsole.StateType.None, Host.Get<PlayAndRecordConsole>("Console").Status);
        Host.Tap("space");
        Assert.Equal(PlayAndRecordConsole.StateType.Playing, Host.Get<PlayAndRecordConsole>("Console").Status);
        Host.Tap("space");

        // Block 0 is extended so the cursor has room to move right during the hold.
        Host.Staff.SetBlockLastEmptyPosition(0, 60);
        var hold = Host.Get<ExecuteEventOnClick>("CursorRightButton");
        int start = Host.Cursor.CurrentCursor.TimeDivision;
        // Holding the button keeps moving the cursor. Movement in the second 30 steps must exceed
        // twice that of the first, and nothing may move after OnPointerUp.
        hold.OnPointerDown(null);
        EngineLoop.Step(30);
        int first = Host.Cursor.CurrentCursor.TimeDivision - start;
        EngineLoop.Step(30);
        int second = Host.Cursor.CurrentCursor.TimeDivision - first;
        hold.OnPointerUp(null);
        EngineLoop.Step(30);

        Assert.True(first >= 2 && second > 2 * first, first + " then " + second);
        Assert.Equal(start + first + second, Host.Cursor.CurrentCursor.TimeDivision);
        Assert.Empty(EngineLoop.Exceptions);
    }

    [Fact]
    public void OctaveBindingLeavesNotesOutsideTheThirteenKeysUnbound()
    {
        Host.Start();
        // Only C4 to C5 get keys in octave 4, so B3 and Cs5 stay empty.
        Assert.Equal("", Host.Get<PlayNoteWithKeyboard>("B3").Key);
        Assert.Equal("i", Host.Get<PlayNoteWithKeyboard>("C5").Key);
        Assert.Equal("", Host.Get<PlayNoteWithKeyboard>("Cs5").Key);
    }

    [Fact]
    public void SavedCustomKeysReplaceTheDefaults()
    {
        Host.Start();
        // A saved "C4,m" replaces the defaults entirely, which is why z no longer plays anything.
        PlayerPrefs.SetString("keys", "C4,m");
        Rebuild();
        Host.Click("SwitchControlsButton");

        Assert.Equal(new[] { "C4" }, Plays("m"));
        Assert.Empty(Plays("z"));
    }

    [Fact]
    public void NextFreeOctaveSkipsAnotherBindersOctaveAndWraps()
    {
        Host.Start();
        // A second binder holding octave 5 with no keys makes the button skip 5: it goes from 4 to
        // 3 by wrapping, then back to 4.
        var other = new GameObject("OtherBinder").AddComponent<KeyBinderOctave>();
        other.KeysToBind = new PlayNoteWithKeyboard[0];
        other.CurrentOctave = 5;

        Host.Click("OctaveButton");
        Assert.Equal(3, Host.Get<KeyBinderOctave>("OctaveBinder").CurrentOctave);
        Host.Click("OctaveButton");
        Assert.Equal(4, Host.Get<KeyBinderOctave>("OctaveBinder").CurrentOctave);
    }
}
