/*
 * Writes each note played on the injected instrument into the staff at the current cursor's block
 * and time division. It does so only while enabled, only when that block exists, and only when a
 * length-1 chord there would not overlap existing chords.
 */
using UnityEngine;
using Zenject;

public class AddNotesOnEmptySpaces : MonoBehaviour
{
    private IDigitalInstrument instrument;
    private Staff staff;
    private IStaffCursorGetter cursorGetter;

    [Inject]
    public void Inject(IDigitalInstrument instrument, Staff staff, IStaffCursorGetter cursorGetter)
    {
        this.instrument = instrument;
        this.staff = staff;
        this.cursorGetter = cursorGetter;
        instrument.NoteON += NoteON_Handler;
    }

    private void NoteON_Handler(Note note)
    {
        // Disabling a MonoBehaviour does not detach event handlers, so this check is what turns
        // note placement off.
        if (!enabled)
        {
            return;
        }

        StaffCursor cursor = cursorGetter.CurrentCursor;
        int blockIndex = cursor.Block;

        if (staff.blocks.Count <= blockIndex)
        {
            return;
        }

        Block block = staff.blocks[blockIndex];
        int timeDivision = cursorGetter.CurrentCursor.TimeDivision;

        if (block.WillOverlapWithCurrentChords(timeDivision, length: 1))
        {
            return;
        }

        staff.SetNote(blockIndex, timeDivision, note);
    }
}
