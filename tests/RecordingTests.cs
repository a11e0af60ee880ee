/*
 * Covers recording and playback through PlayAndRecordConsole and the parts it drives: the
 * count-in, the cursor pulse, the recorder that writes held keys as chords, and the cursor
 * metronome. Timing is measured with Time.realtimeSinceStartup as EngineLoop runs, within 0.02 s.
 * Positions are read from the cursor's TimeDivision.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class RecordingTests
{
    private static PlayAndRecordConsole Desk => Host.Get<PlayAndRecordConsole>("Console");

    private static int Position => Host.Cursor.CurrentCursor.TimeDivision;

    /// <summary>
    /// Fails the test unless the cursor sits exactly on the position within 5 seconds of loop time.
    /// </summary>
    private static void RunTo(int position) => Assert.True(EngineLoop.RunUntil(() => Position == position, 5));

    /// <summary>
    /// Moves the cursor by hand with no pulse running, so the recorder sees exact position steps.
    /// </summary>
    private static void Advance(int positions)
    {
        for (int i = 0; i < positions; i++) Host.Cursor.AdvanceCursor();
    }

    private static void Near(float expected, float actual) => Assert.InRange(actual, expected - 0.02f, expected + 0.02f);

    /// <summary>
    /// Counts the metronome's High and Low clips among all sounds heard.
    /// </summary>
    private static int Beats() => Host.Sounded().Count(n => n == "High" || n == "Low");

    [Fact]
    public void RecordingCountsInThenWritesHeldNotesWithTheirLengths()
    {
        Host.Start();
        Host.Type("TempoField", "120");
        Image record = Host.Get<Image>("RecordButton");
        IndieMetronome countIn = Host.Get<IndieMetronome>("CountIn");

        // Recording creates one 4/4 block at the field's tempo of 120. At that tempo the count-in
        // of four beats, High then three Low, takes 2 seconds.
        Host.Click("RecordButton");
        Block block = Assert.Single(Host.Staff.blocks);
        Assert.Equal(120, block.Tempo);
        Assert.Equal(new Signature(4, 4), block.Signature);
        Assert.Equal(PlayAndRecordConsole.StateType.Recording, Desk.Status);
        Assert.Equal("RecordReady", record.sprite.name);
        float start = Time.realtimeSinceStartup;
        Assert.True(EngineLoop.RunUntil(() => !countIn.enabled, 3));
        Near(2, Time.realtimeSinceStartup - start);
        Assert.Equal(new[] { "High", "Low", "Low", "Low" }, Host.Sounded());

        // Holding q from position 2 to 6 should give a C4 chord with start 2 and length 4.
        // Stopping at 17 must freeze the cursor where it is.
        RunTo(2);
        Assert.Equal("Recording", record.sprite.name);
        EngineLoop.Press("q");
        EngineLoop.Step();
        RunTo(6);
        EngineLoop.Release("q");
        EngineLoop.Step();
        RunTo(17);
        Host.Tap("return");
        int stoppedAt = Position;
        EngineLoop.Run(0.5f);

        Assert.Equal(stoppedAt, Position);
        Assert.Equal(PlayAndRecordConsole.StateType.None, Desk.Status);
        Assert.Equal("Record", record.sprite.name);
        Assert.Equal(0.9f, record.color.g);
        BlockChord chord = Assert.Single(block.GetChords());
        Assert.Equal((2, 4), (chord.start, chord.length));
        Assert.Equal(new[] { new Note(Note.NoteName.C, 4) }, chord.notes);
        Assert.True(Beats() >= 9);
        Assert.Equal(620, ((RectTransform)Host.Find("StaffEnd").transform).anchoredPosition.x);
        Assert.Empty(EngineLoop.Exceptions);
    }

    [Fact]
    public void MetronomeOffRecordsWithOnlyTheCountIn()
    {
        Host.Start();
        // With the metronome off, 6 seconds of recording must hear only the count-in's four beats.
        Host.Click("MetronomeToggle");
        Host.Tap("return");
        EngineLoop.Run(6);

        Assert.True(Position > 4);
        Assert.Equal(4, Beats());
    }

    [Fact]
    public void PlaybackSoundsFromTheMeasureStartUntilTheEndOrASecondPress()
    {
        Host.Start();
        // Two returns make an empty block. Then q writes C4 at 0, the cursor moves right once, and
        // e writes E4 at 1.
        Host.Tap("return");
        Host.Tap("return");
        Host.Tap("q");
        Host.Click("CursorRightButton");
        Host.Tap("e");
        int heard = EngineLoop.HeardSounds.Count;

        // Playback starts from the measure start, so C4 sounds immediately. It ends on its own at
        // position 15, with both notes stopped and E4 starting more than 0.2 s after C4.
        Host.Tap("space");
        Assert.Equal(new[] { "C4" }, Host.Sounded().Skip(heard));
        Assert.Equal(PlayAndRecordConsole.StateType.Playing, Desk.Status);
        Assert.Equal("Stop", Host.Get<Image>("PlayButton").sprite.name);
        Assert.True(EngineLoop.RunUntil(() => Desk.Status == PlayAndRecordConsole.StateType.None, 5));
        Assert.Equal(15, Position);
        Assert.Equal("Play", Host.Get<Image>("PlayButton").sprite.name);
        EngineLoop.Run(0.5f);
        List<HeardSound> played = EngineLoop.HeardSounds.Skip(heard).ToList();
        Assert.Equal(new[] { "C4", "E4" }, played.Select(s => s.clip.name));
        Assert.All(played, s => Assert.True(s.stopTime < float.PositiveInfinity));
        Assert.True(played[1].startTime - played[0].startTime > 0.2f);

        // Pressing space a second time mid-play must stop the cursor somewhere between 1 and 14
        // and leave it there.
        Host.Tap("space");
        EngineLoop.Run(0.5f);
        Host.Tap("space");
        int stoppedAt = Position;
        EngineLoop.Run(0.5f);
        Assert.Equal(PlayAndRecordConsole.StateType.None, Desk.Status);
        Assert.InRange(stoppedAt, 1, 14);
        Assert.Equal(stoppedAt, Position);
        Assert.Empty(EngineLoop.Exceptions);
    }

    [Fact]
    public void KeyPressedDuringPlaybackOfItsNoteSoundsOnceAndLeavesNoPlayer()
    {
        Host.Start();
        Host.Tap("return");
        Host.Tap("return");
        Host.Tap("e");
        int heard = EngineLoop.HeardSounds.Count;

        Host.Tap("space");
        // Pressing e while E4 plays must give exactly two E4 sounds and leave no "Note player"
        // objects behind.
        Host.Tap("e");
        Assert.True(EngineLoop.RunUntil(() => Desk.Status == PlayAndRecordConsole.StateType.None, 5));
        EngineLoop.Run(0.5f);

        Assert.Equal(new[] { "E4", "E4" }, Host.Sounded().Skip(heard));
        Assert.DoesNotContain(EngineLoop.AllObjects, o => o.name.StartsWith("Note player"));
        Assert.Empty(EngineLoop.Exceptions);
    }

    [Fact]
    public void ReleasedNotesGetTheValidLengthNotAboveTheHeldPositions()
    {
        Host.Start();
        Block block = Host.Staff.AddBlock(new Signature(4, 4), 60);
        // Filling empty spaces is turned off so that only the recorder writes chords.
        Host.Get<AddNotesOnEmptySpaces>("Staff").enabled = false;
        Staff_Recorder recorder = Host.Get<Staff_Recorder>("Staff");
        recorder.enabled = true;

        EngineLoop.Press("q");
        EngineLoop.Step();
        Advance(2);
        EngineLoop.Press("w");
        EngineLoop.Step();
        Advance(6);
        EngineLoop.Release("q");
        EngineLoop.Step();
        Advance(5);
        EngineLoop.Release("w");
        EngineLoop.Step();
        Advance(1);
        EngineLoop.Press("e");
        EngineLoop.Step();
        Advance(3);
        recorder.enabled = false;

        // The advances total 2 + 6 + 5 + 1 + 3 = 17, which is where the last position ends up. The
        // expected chords are at 0, 2 and 14 with lengths 1, 8 and 3.
        Assert.Equal(new[] { (0, 1), (2, 8), (14, 3) }, block.GetChords().Select(c => (c.start, c.length)));
        Assert.Equal(17, block.GetLastPosition());
    }

    [Fact]
    public void BeatPositionsGetTheMultipliedLengthWithinOneMeasure()
    {
        Host.Start();
        // With multiplier 2 at tempo 60, each 1-second beat splits into a first position of 0.5 s
        // and three of 1/6 s. Sixteen positions therefore take 4 s.
        Host.Type("BeatTimeMultiplierField", "2");
        Host.Staff.AddBlock(new Signature(4, 4), 60);
        var times = new List<float>();
        Host.Cursor.OnCursorChanged += () => times.Add(Time.realtimeSinceStartup);
        float start = Time.realtimeSinceStartup;

        Host.Get<AdaptedPulseGenerator>("RecordingPulse").enabled = true;
        EngineLoop.RunUntil(() => times.Count == 16, 5);

        Near(0.5f, times[0] - start);
        Near(1f / 6, times[1] - times[0]);
        Near(1f / 6, times[3] - times[2]);
        Near(0.5f, times[4] - times[3]);
        Near(4, times[15] - start);
    }

    [Fact]
    public void CursorMetronomeBeatsHighAndLowByTheSignature()
    {
        Host.Start();
        // A delay of 0 makes a beat fire on the same step the cursor lands on its position.
        Host.Type("MetronomeDelayField", "0");
        Host.Staff.AddBlock(new Signature(4, 4), 60);
        Host.Staff.AddBlock(new Signature(6, 8), 60);
        MetronomeForCursor metronome = Host.Get<MetronomeForCursor>("RecordingMetronome");
        string beats = "";
        metronome.OnHighBeat += () => beats += "H";
        metronome.OnLowBeat += () => beats += "L";
        metronome.enabled = true;
        EngineLoop.Step(2);

        string Measure(int block, int positions)
        {
            string heard = "";
            for (int p = 0; p < positions; p++)
            {
                int before = beats.Length;
                Host.Cursor.SetCursor(block, p);
                EngineLoop.Step(2);
                heard += beats.Length > before ? beats.Substring(before) : ".";
            }
            return heard;
        }

        // In 4/4 a beat falls every 4 positions, High first. In 6/8 a beat falls every 2
        // positions, with High at 0 and 6.
        Assert.Equal("H...L...L...L...", Measure(0, 16));
        Assert.Equal("H.L.L.H.L.L.", Measure(1, 12));
    }
}
