/*
 * Steps the selected chord's length up or down the block's validLengths by diff, applies it
 * through the staff so its listeners hear the change, and then selects the visual note matching
 * the same staff, block and position again. A length that would overlap another chord or cross the
 * end of the chord's measure is ignored.
 */
using System;
using UnityEngine;

public class ModifyChordLength : MonoBehaviour {
    private SelectionManager selectionHandler;

    void Start() {
        // Requires a SelectionManager on the same GameObject.
        selectionHandler = GetComponent<SelectionManager>();
    }

    public void ModifyCurrentChordLength(int diff) {
        if (selectionHandler.selectedObject == null)
            return;

        var metadata = selectionHandler.selectedObject.GetComponentInChildren<VisualChordNoteMetadata>();
        if (metadata == null)
            return;

        var staff = metadata.staff;
        var block = metadata.block;
        var position = metadata.position;

        // Skips metadata that points at a block the staff no longer has.
        if (staff.blocks.Count <= block)
            return;

        var blockM = staff.blocks[block];
        var chord = blockM.GetChordAt(position);
        if (chord == null)
            return;

        var nextChordLength = GetNextValidChordLength(blockM, chord.length, diff);

        // The chord's own measure, so a chord never reaches past its measure's end.
        var measureInfo = blockM.GetMeasureInfoForPosition(position);

        // With 16 positions per measure, a chord at 12 may grow to 4 (ending at 15) but not to 6.
        if (blockM.WillOverlapWithCurrentChords(position, nextChordLength) || (position + nextChordLength - 1 > measureInfo.lastPosition))
            return;

        staff.SetChordLength(block, position, nextChordLength);

        ReselectChangedChord(metadata);
    }

    private int GetNextValidChordLength(Block block, int currentLength, int diff) {
        int[] validLengths = block.validLengths;
        // A length missing from the list gives index -1, so diff +1 yields 1. Clamping keeps the
        // ends fixed: 16 plus one step stays 16, and 4 plus one step gives 6.
        int indexOfCurrentLength = Array.IndexOf(validLengths, currentLength);
        int indexOfNextChordLength = Mathf.Clamp(indexOfCurrentLength + diff, 0, validLengths.Length - 1);
        return validLengths[indexOfNextChordLength];
    }

    private void ReselectChangedChord(VisualChordNoteMetadata metadata) {
        selectionHandler.UnselectAll();
        // The first object with matching staff, block and position is selected.
        var chords = FindObjectsOfType<VisualChordNoteMetadata>();
        foreach (var c in chords) {
            if (c.staff == metadata.staff && c.block == metadata.block && c.position == metadata.position) {
                selectionHandler.NotifySelection(c.transform.parent.gameObject);
                break;
            }
        }
    }
}
