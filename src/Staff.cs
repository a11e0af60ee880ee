/*
 * Holds the blocks of one staff and routes every edit through the matching Block, then raises an
 * event carrying the block index and position so listeners can follow the change. An event is
 * raised only after the block call returns, so an edit that throws raises none. Each new block
 * takes the current minNote; later changes leave existing blocks unchanged.
 */
using UnityEngine;
using System;
using Zenject;
using System.Collections.Generic;

public class Staff : MonoBehaviour {
    public event Action<int, int, Note> OnNoteSet;
    public event Action<int, int, Note> OnNoteRemoved;
    public event Action<int, int, int> OnChordLengthSet;
    public event Action<int> OnBlockAdded;
    public event Action<int> OnBlockExtended;
    public event Action OnCleared;

    public List<Block> blocks = new List<Block>();


    public Note NoteForFirstLine;

    public int minNote = 16;

    public Block AddBlock(Signature signature, int tempo) {
        var newBlockM = new Block(signature, tempo, minNote);
        blocks.Add(newBlockM);
        // The new block's index is its position at the end of the list.
        OnBlockAdded.SafeInvoke(blocks.Count - 1);
        return newBlockM;
    }


    public void SetNote(int block, int timeDivision, Note note) {

        blocks[block].AddChordNote(timeDivision, note);
        OnNoteSet.SafeInvoke(block, timeDivision, note);
    }

    public void RemoveNote(int block, int timeDivision, Note note) {

        blocks[block].RemoveChordNote(timeDivision, note);
        OnNoteRemoved.SafeInvoke(block, timeDivision, note);
    }

    public void SetChordLength(int block, int timeDivision, int length) {

        blocks[block].SetChordLength(timeDivision, length);
        OnChordLengthSet.SafeInvoke(block, timeDivision, length);
    }

    public void SetBlockLastEmptyPosition(int block, int timeDivision) {

        // Extends the block's last position without adding a chord.
        blocks[block].TryToExtendUntil(timeDivision);
        OnBlockExtended.SafeInvoke(block);
    }

    public void Clear() {
        // Listeners see one OnCleared instead of per-block events.
        blocks.Clear();
        OnCleared.SafeInvoke();
    }
}
