/*
 * Stores one block of music as chords keyed by starting position in a sorted list, where one
 * position is one MinNote subdivision. Adding a note creates its chord on demand, and removing the
 * last note deletes the chord. Lengths are snapped to the listed figure lengths, and any chord
 * that would cover another is rejected. _lastPosition only grows, tracking the furthest position
 * reached, and measure boundaries come from the signature.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class Block {
    public Block(Signature signature, int tempo, int minNote) {
        Signature = signature;
        Tempo = tempo;
        MinNote = minNote;
    }

    public int Tempo { get; private set; }
    public Signature Signature { get; private set; }
    public int MinNote { get; private set; }

    /// <summary>
    /// Returns the largest valid length not above value. It relies on validLengths being ascending,
    /// since the loop stops at the first larger entry. For value 5 it keeps 4; for 0 or less the
    /// first entry already breaks, so 1 is returned.
    /// </summary>
    public int NearestFigure(int value) {
        int nearestFigureIndex = 0;
        for (int i = 0; i < validLengths.Length; ++i) {
            if (validLengths[i] > value)
                break;
            if (value - validLengths[i] < value - validLengths[nearestFigureIndex])
                nearestFigureIndex = i;
        }
        return validLengths[nearestFigureIndex];
    }

    /// <summary>
    /// With MinNote 16, 4/4 gives 4*16/4 = 16 positions and 6/8 gives 6*16/8 = 12; integer division
    /// truncates other combinations.
    /// </summary>
    public int PositionsPerMeasure => Signature.pulses * MinNote / Signature.baseNote;
    /// <summary>
    /// 6/8 counts as two beats per measure; every other signature counts one beat per pulse.
    /// </summary>
    public int BeatsPerMeasure => Signature.pulses == 6 && Signature.baseNote == 8 ? 2 : Signature.pulses;
    /// <summary>
    /// Seconds per measure, e.g. 4 beats at tempo 120 give 4*60/120 = 2.
    /// </summary>
    public float TimePerMeasure => BeatsPerMeasure * 60f / Tempo;

    private int _lastPosition;
    public int GetLastPosition() => _lastPosition;

    /// <summary>
    /// Never shrinks the block; a smaller position leaves it unchanged.
    /// </summary>
    public void TryToExtendUntil(int position) {
        _lastPosition = Mathf.Max(_lastPosition, position);
    }

    SortedList<int, BlockChord> chords = new SortedList<int, BlockChord>();

    /// <summary>
    /// Allowed chord lengths in positions, kept ascending for NearestFigure.
    /// </summary>
    public int[] validLengths = { 1, 2, 3, 4, 6, 8, 12, 16 };

    public BlockChord GetChordAt(int position) {
        return chords.ContainsKey(position) ? chords[position] : null;
    }

    public IList<BlockChord> GetChords() {
        return chords.Values;
    }

    public void AddChordNote(int chordStartingPosition, Note noteToAdd) {
        var chord = GetChordAt(chordStartingPosition);
        if (chord == null)
            chord = CreateEmptyChordAtPosition(chordStartingPosition);
        chord.notes.Add(noteToAdd);
    }

    /// <summary>
    /// Throws when the position already holds a chord or falls inside one; a new chord starts one
    /// position long.
    /// </summary>
    BlockChord CreateEmptyChordAtPosition(int chordStartingPosition) {
        if (GetChordAt(chordStartingPosition) != null || WillOverlapWithCurrentChords(chordStartingPosition, 1))
            throw new NewChordOverlapsException();

        var newChord = new BlockChord {
            start = chordStartingPosition,
            length = 1
        };

        chords.Add(chordStartingPosition, newChord);
        TryToExtendUntil(chordStartingPosition);
        return newChord;
    }

    void ThrowExceptionIfChordOverlaps(int chordStartingPosition, int chordLength) {
        if (WillOverlapWithCurrentChords(chordStartingPosition, chordLength))
            throw new Exception();
    }

    /// <summary>
    /// A chord starting at the same position is skipped, so a chord can be resized without
    /// colliding with itself; other chords collide when the inclusive ranges intersect. A chord at
    /// 4 of length 2 covers 4–5, so a query at 2 of length 3 (2–4) overlaps but one at 6 does not.
    /// With no chords the result is false.
    /// </summary>
    public bool WillOverlapWithCurrentChords(int startingPosition, int length) {
        bool noOverlap = chords.Values.All(chord => {
            if (chord.start == startingPosition)
                return true;
            else if (startingPosition + length - 1 < chord.start || startingPosition > chord.start + chord.length - 1)
                return true;
            else
                return false;
        });
        return !noOverlap;
    }

    public void SetChordLength(int chordStartingPosition, int newLength) {
        var chord = GetChordAt(chordStartingPosition);
        if (chord == null)
            throw new NonExistentChordException();

        // Rounded first so the overlap test checks the length that is actually stored.
        newLength = RoundLengthToValidFigureDuration(newLength);

        if (WillOverlapWithCurrentChords(chordStartingPosition, newLength))
            throw new NewChordLengthOverlapsException();

        chord.length = newLength;

        // Extends the block to the chord's final position, e.g. start 4 and length 3 reach 6.
        TryToExtendUntil(chordStartingPosition + newLength - 1);
    }

    int RoundLengthToValidFigureDuration(int length) {
        // find closest valid length
        var validIndex = 0;
        for (int i = 1; i < validLengths.Length; i++) {
            // Smallest absolute distance wins and ties keep the shorter length, so 5 becomes 4, 10
            // becomes 8 and anything above 16 becomes 16.
            if (Math.Abs(length - validLengths[i]) < Math.Abs(length - validLengths[validIndex]))
                validIndex = i;
        }
        return validLengths[validIndex];
    }

    public void RemoveChordNote(int chordStartingPosition, Note note) {
        var chord = GetChordAt(chordStartingPosition);
        if (chord == null)
            throw new Exception();

        chord.notes.Remove(note);

        // Deleting the chord does not reduce _lastPosition.
        if (chord.notes.Count == 0)
            DeleteChord(chordStartingPosition);
    }

    void DeleteChord(int position) {
        chords.Remove(position);
    }

    public MeasureInfo GetMeasureInfoForPosition(int position) {
        // With 16 positions per measure, position 17 falls in measure 1, which spans 16 to 31.
        int measureIndex = position / PositionsPerMeasure;
        return GetMeasureInfo(measureIndex);
    }

    public MeasureInfo GetMeasureInfo(int measureIndex) {
        int firstPosition = measureIndex * PositionsPerMeasure;
        int lastPosition = firstPosition + PositionsPerMeasure - 1;
        return new MeasureInfo(measureIndex, firstPosition, lastPosition);
    }
}

/// <summary>
/// The chord covers start through start + length - 1, in positions.
/// </summary>
public class BlockChord {
    public int start;
    public int length;
    public HashSet<Note> notes = new HashSet<Note>();
}

/// <summary>
/// firstPosition and lastPosition are both inclusive.
/// </summary>
public struct MeasureInfo {
    public MeasureInfo(int index, int firstPosition, int lastPosition) {
        this.index = index;
        this.firstPosition = firstPosition;
        this.lastPosition = lastPosition;
    }

    public int index { get; private set; }
    public int firstPosition { get; private set; }
    public int lastPosition { get; private set; }
}
