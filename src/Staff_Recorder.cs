using System.Collections.Generic;
using UnityEngine;
using Zenject;

/// <summary>
/// While enabled, writes the notes played on its instrument at the cursor, each chord as long as
/// the cursor moved while its key was held, and extends the block as the cursor advances.
/// </summary>
public class Staff_Recorder : MonoBehaviour
{
    private IDigitalInstrument instrument;
    private Staff staff;
    private IStaffCursorGetter cursorGetter;

    private int cursorMoves;
    // Where each held note was written and the cursor move count when it was pressed.
    private Dictionary<Note, (StaffCursor cursor, int moves)> heldNotes = new Dictionary<Note, (StaffCursor, int)>();

    [Inject]
    public void Inject(IDigitalInstrument instrument, Staff staff, IStaffCursorGetter cursorGetter)
    {
        this.instrument = instrument;
        this.staff = staff;
        this.cursorGetter = cursorGetter;
        instrument.NoteON += NoteON_Handler;
        instrument.NoteOFF += NoteOFF_Handler;
        cursorGetter.OnCursorChanged += CursorChangedHandler;
    }

    public bool IsRecordingStaff(Staff s)
    {
        return staff == s;
    }

    public bool ShouldAddBlock()
    {
        if (staff.blocks.Count == 0)
            return true;
        Block block = staff.blocks[cursorGetter.CurrentCursor.Block];
        return block.Tempo != Singleton<GlobalTempo>.Instance.Tempo
            || !block.Signature.Equals(Singleton<GlobalSignature>.Instance.Signature);
    }

    public void AddBlockWithCurrentParameters()
    {
        staff.AddBlock(Singleton<GlobalSignature>.Instance.Signature, Singleton<GlobalTempo>.Instance.Tempo);
    }

    private void NoteON_Handler(Note note)
    {
        if (!enabled)
            return;

        StaffCursor cursor = cursorGetter.CurrentCursor;
        // Same rule as AddNotesOnEmptySpaces: only free space is written.
        if (staff.blocks.Count <= cursor.Block || staff.blocks[cursor.Block].WillOverlapWithCurrentChords(cursor.TimeDivision, length: 1))
            return;

        staff.SetNote(cursor.Block, cursor.TimeDivision, note);
        heldNotes[note] = (cursor, cursorMoves);
    }

    private void NoteOFF_Handler(Note note)
    {
        if (!heldNotes.ContainsKey(note))
            return;

        SetHeldChordLength(note);
        heldNotes.Remove(note);
    }

    private void CursorChangedHandler()
    {
        if (!enabled)
            return;

        cursorMoves++;
        StaffCursor cursor = cursorGetter.CurrentCursor;
        if (cursor.Block < staff.blocks.Count)
            staff.SetBlockLastEmptyPosition(cursor.Block, cursor.TimeDivision);
    }

    private void SetHeldChordLength(Note note)
    {
        var held = heldNotes[note];
        Block block = staff.blocks[held.cursor.Block];
        // Held for 7 positions gives 6; a length that would run into the next chord is dropped.
        int length = block.NearestFigure(cursorMoves - held.moves);
        if (!block.WillOverlapWithCurrentChords(held.cursor.TimeDivision, length))
            staff.SetChordLength(held.cursor.Block, held.cursor.TimeDivision, length);
    }

    /// <summary>
    /// Public so the console can end held notes of a recorder the count-in never enabled.
    /// </summary>
    public void OnDisable()
    {
        foreach (Note note in heldNotes.Keys)
            SetHeldChordLength(note);
        heldNotes.Clear();
    }
}
