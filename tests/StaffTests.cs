/*
 * Exercises Staff, its cursor and the staff UI. Key presses write chords at the cursor, shown as
 * objects named "position: notes". Also covered are the chord selection panel, tempo and signature
 * controls that follow the block under the cursor, Staff events, and cursor moves across blocks
 * and at the staff ends.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class StaffTests
{
    private static readonly Note C4 = new Note(Note.NoteName.C, 4);

    /// <summary>
    /// Starting and at once stopping a recording leaves a new empty block.
    /// </summary>
    private static void NewBlock()
    {
        Host.Tap("return");
        Host.Tap("return");
    }

    private static void Move(string arrow, int times)
    {
        for (int i = 0; i < times; i++) Host.Tap(arrow);
    }

    /// <summary>
    /// Gives null when no chord starts at that position.
    /// </summary>
    private static BlockChord Chord(int position, int block = 0) => Host.Staff.blocks[block].GetChordAt(position);

    private static float X(string name) => ((RectTransform)Host.Find(name).transform).anchoredPosition.x;

    [Fact]
    public void KeysWriteChordsAtTheCursorShownOnTheStaff()
    {
        Host.Start();
        NewBlock();
        // q and e pressed in the same step form one chord, C4 E4, at position 0.
        EngineLoop.Press("q");
        EngineLoop.Press("e");
        EngineLoop.Step();
        EngineLoop.Release("q");
        EngineLoop.Release("e");
        EngineLoop.Step();
        Assert.NotNull(Host.Find("0: C4 E4"));
        Assert.Equal(300, X("StaffEnd"));

        Move("right", 2);
        Host.Tap("w");
        // D4 at 2 with length 2 covers position 3, so r there writes nothing.
        Host.Staff.SetChordLength(0, 2, 2);
        Host.Click("CursorRightButton");
        Host.Tap("r");
        Assert.Null(Chord(3));

        Host.Click("CursorLeftButton");
        Host.Click("CursorLeftButton");
        Move("left", 1);
        Assert.Equal(0, Host.Cursor.CurrentCursor.TimeDivision);
        // t at 0 adds G4 to the existing chord, which renames its object.
        Host.Tap("t");
        Assert.Null(Host.Find("0: C4 E4"));
        Assert.NotNull(Host.Find("0: C4 E4 G4"));
        Assert.NotNull(Host.Find("2: D4"));
        Assert.Equal(40, ((RectTransform)Host.Find("2: D4").transform).sizeDelta.x);

        // Extending the block moves the staff end from 300 to 620.
        Host.Staff.SetBlockLastEmptyPosition(0, 16);
        Assert.Equal(620, X("StaffEnd"));
        Assert.Empty(EngineLoop.Exceptions);
    }

    [Fact]
    public void ASelectedChordIsLengthenedShortenedAndUnselected()
    {
        Host.Start();
        NewBlock();
        Host.Tap("q");
        Move("right", 2);
        Host.Tap("w");

        // Clicking a chord selects it and moves the cursor to it. Lengthening stops at 2 because
        // the chord at 2 is in the way, and shortening brings it back to 1.
        Host.Click("0: C4");
        Assert.NotNull(Host.Find("ChordEditPanel"));
        Assert.Equal(0, Host.Cursor.CurrentCursor.TimeDivision);
        Host.Click("LengthenButton");
        Assert.Equal(2, Chord(0).length);
        Host.Click("LengthenButton");
        Assert.Equal(2, Chord(0).length);
        Host.Click("ShortenButton");
        Assert.Equal(1, Chord(0).length);

        Host.Click("UnselectButton");
        Assert.Null(Host.Find("ChordEditPanel"));
        Assert.Null(Host.Get<SelectionManager>("Console").selectedObject);

        // The chord at 14 also stops at length 2 after two lengthen clicks.
        Host.Staff.SetNote(0, 14, C4);
        Host.Staff.SetBlockLastEmptyPosition(0, 20);
        Host.Click("14: C4");
        Host.Click("LengthenButton");
        Host.Click("LengthenButton");
        Assert.Equal(2, Chord(14).length);
        Assert.Empty(EngineLoop.Exceptions);
    }

    [Fact]
    public void TempoSetByButtonsAndFieldFollowsTheCursorsBlock()
    {
        Host.Start();
        // The tempo starts at 60; one up and two downs give 59.
        Assert.Equal("60", Host.Text("TempoField"));
        Host.Click("TempoUpButton");
        Host.Click("TempoDownButton");
        Host.Click("TempoDownButton");
        Assert.Equal("59", Host.Text("TempoField"));

        Host.Type("TempoField", "100");
        Assert.Equal("100 bpm", Host.Text("NewBlockTempoText"));
        NewBlock();
        Assert.Equal(100, Host.Staff.blocks[0].Tempo);
        // The tempo buttons are hidden at the start of the written block and shown again after
        // moving 15 positions right.
        Assert.Null(Host.Find("TempoUpButton"));
        Move("right", 15);
        Assert.NotNull(Host.Find("TempoUpButton"));

        Host.Type("TempoField", "80");
        NewBlock();
        Assert.Equal(80, Host.Staff.blocks[1].Tempo);
        // The field shows the tempo of whichever block the cursor is in: 100 for block 0, 80 for
        // block 1.
        Move("left", 1);
        Assert.Equal("100", Host.Text("TempoField"));
        Move("right", 1);
        Assert.Equal("80", Host.Text("TempoField"));

        var shown = Host.Get<UnityEngine.UI.Text>("NewBlockTempoText");
        // After its info panel is destroyed, the label must keep its old text and no exception may
        // be raised.
        Object.DestroyImmediate(Host.Find("NewBlockInfo"));
        Host.Type("TempoField", "90");
        Assert.Equal("80 bpm", shown.text);
        Assert.Empty(EngineLoop.Exceptions);
    }

    [Fact]
    public void SignatureSetByButtonsFollowsTheCursorsBlock()
    {
        Host.Start();
        // The up button goes from 4/4 to 6/8 and then to a signature with 2 beats; down returns to
        // 6/8.
        Host.Click("SignatureUpButton");
        Assert.Equal("6", Host.Text("SignatureUpperText"));
        Assert.Equal("8", Host.Text("SignatureLowerText"));
        Host.Click("SignatureUpButton");
        Assert.Equal("2", Host.Text("SignatureUpperText"));
        Host.Click("SignatureDownButton");
        Assert.Equal("6/8", Host.Text("NewBlockSignatureText"));

        NewBlock();
        Assert.Equal(new Signature(6, 8), Host.Staff.blocks[0].Signature);
        Move("right", 11);
        Host.Click("SignatureDownButton");
        NewBlock();
        Assert.Equal(new Signature(4, 4), Host.Staff.blocks[1].Signature);
        // Moving back into block 0 shows its 6/8 signature again.
        Move("left", 1);
        Assert.Equal("6", Host.Text("SignatureUpperText"));
        Assert.Equal("8", Host.Text("SignatureLowerText"));

        var shown = Host.Get<UnityEngine.UI.Text>("NewBlockSignatureText");
        Object.DestroyImmediate(Host.Find("NewBlockInfo"));
        Move("right", 1);
        Assert.Equal("6/8", shown.text);
        Assert.Empty(EngineLoop.Exceptions);
    }

    [Fact]
    public void StaffEditsRaiseEventsAndBlocksOnlyGrow()
    {
        Host.Start();
        Staff staff = Host.Staff;
        var events = new List<string>();
        staff.OnBlockAdded += b => events.Add("added " + b);
        staff.OnNoteSet += (b, p, n) => events.Add("set " + p + n);
        staff.OnChordLengthSet += (b, p, l) => events.Add("length " + p + " " + l);
        staff.OnBlockExtended += b => events.Add("extended " + staff.blocks[b].GetLastPosition());
        staff.OnNoteRemoved += (b, p, n) => events.Add("removed " + p + n);
        staff.OnCleared += () => events.Add("cleared");

        staff.AddBlock(new Signature(4, 4), 60);
        staff.SetNote(0, 2, C4);
        staff.SetChordLength(0, 2, 4);
        staff.SetBlockLastEmptyPosition(0, 20);
        // A smaller last position still raises the extended event but keeps 20, because blocks
        // only grow.
        staff.SetBlockLastEmptyPosition(0, 5);
        staff.RemoveNote(0, 2, C4);
        Assert.Equal(20, staff.blocks[0].GetLastPosition());
        Assert.Null(Host.Find("2: C4"));
        staff.Clear();
        EngineLoop.Step();

        // Events must arrive in the order the edits were made, with cleared last.
        Assert.Equal(new[] { "added 0", "set 2C4", "length 2 4", "extended 20", "extended 20", "removed 2C4", "cleared" }, events);
        Assert.Null(Host.Find("Block 0"));
    }

    [Fact]
    public void CursorCrossesBlocksAndStopsAtTheStaffEnds()
    {
        Host.Start();
        Staff staff = Host.Staff;
        StaffCursorHandler cursor = Host.Cursor;
        staff.AddBlock(new Signature(4, 4), 60);
        staff.SetBlockLastEmptyPosition(0, 20);
        staff.AddBlock(new Signature(3, 4), 60);
        int blocked = 0, changes = 0;
        cursor.OnCursorChangeBlocked += () => blocked++;

        // Here the cursor's last position in block 0 is 31, even though the block was only
        // extended to 20. Advancing from it moves to position 0 of block 1, and backing returns to
        // 31.
        cursor.SetCursor(0, 31);
        cursor.AdvanceCursor();
        Assert.Equal(new StaffCursor(1, 0), cursor.CurrentCursor);
        cursor.BackCursor();
        Assert.Equal(new StaffCursor(0, 31), cursor.CurrentCursor);

        cursor.SetCursor(0, 0);
        cursor.OnCursorChanged += () => changes++;
        // Backing at the very start neither moves the cursor nor raises a change event.
        cursor.BackCursor();
        Assert.Equal(new StaffCursor(0, 0), cursor.CurrentCursor);
        Assert.Equal(0, changes);

        cursor.SetCursor(1, 10);
        // The first call reaches position 11, block 1's end, without a blocked event. A second
        // call fires OnCursorChangeBlocked once.
        cursor.AdvanceCursorUntilLastPosition();
        Assert.Equal(0, blocked);
        cursor.AdvanceCursorUntilLastPosition();
        Assert.Equal(new StaffCursor(1, 11), cursor.CurrentCursor);
        Assert.Equal(1, blocked);
    }

    [Fact]
    public void HarmlessMistakesChangeNothing()
    {
        Host.Start();
        // A non-numeric tempo is ignored, and space with an empty staff neither plays nor changes
        // the console's state.
        Host.Type("TempoField", "abc");
        Assert.Equal(60, Singleton<GlobalTempo>.Instance.Tempo);

        Host.Tap("space");
        EngineLoop.Run(0.5f);
        Assert.Equal(PlayAndRecordConsole.StateType.None, Host.Get<PlayAndRecordConsole>("Console").Status);
        Assert.Empty(EngineLoop.HeardSounds);
        Assert.Empty(EngineLoop.Exceptions);
    }
}
