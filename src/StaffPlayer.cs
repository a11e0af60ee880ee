using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Zenject;

/// <summary>
/// While enabled, sounds the staff's chords on the scene's ISynth as the cursor reaches them, and
/// stops each note once the cursor leaves its chord.
/// </summary>
public class StaffPlayer : MonoBehaviour
{
    private Staff staff;
    private IStaffCursorGetter cursorGetter;
    private ISynth synth;

    // Each sounding note with the block and chord it comes from.
    private Dictionary<Note, (int block, BlockChord chord)> soundingNotes = new Dictionary<Note, (int, BlockChord)>();

    [Inject]
    public void Inject(Staff staff, IStaffCursorGetter cursorGetter)
    {
        this.staff = staff;
        this.cursorGetter = cursorGetter;
        cursorGetter.OnCursorChanged += CursorChangedHandler;
    }

    private ISynth Synth => synth ?? (synth = FindObjectsOfType<MonoBehaviour>().OfType<ISynth>().FirstOrDefault());

    void OnDisable()
    {
        foreach (Note note in soundingNotes.Keys)
            Synth.NoteOFF(note);
        soundingNotes.Clear();
    }

    private void CursorChangedHandler()
    {
        if (!enabled)
            return;

        StaffCursor cursor = cursorGetter.CurrentCursor;
        foreach (var ended in soundingNotes.Where(sounding => !IsInside(cursor, sounding.Value.block, sounding.Value.chord)).ToList())
        {
            Synth.NoteOFF(ended.Key);
            soundingNotes.Remove(ended.Key);
        }

        if (cursor.Block >= staff.blocks.Count)
            return;
        BlockChord chord = staff.blocks[cursor.Block].GetChordAt(cursor.TimeDivision);
        if (chord == null)
            return;

        // A note still sounding, as when the cursor is set again in place, is not started twice.
        foreach (Note note in chord.notes.Where(note => !soundingNotes.ContainsKey(note)).ToList())
        {
            Synth.NoteON(note);
            soundingNotes[note] = (cursor.Block, chord);
        }
    }

    private bool IsInside(StaffCursor cursor, int block, BlockChord chord)
    {
        return cursor.Block == block && cursor.TimeDivision >= chord.start && cursor.TimeDivision < chord.start + chord.length;
    }
}
