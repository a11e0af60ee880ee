/*
 * Serializable pitch made of a chromatic note name and an octave, with conversions to MIDI numbers
 * and to two linear indices. The enum order gives each name its semitone offset from C, which
 * GetMidiValue and ToInt12 add to an octave-based base. A static table maps each name to a
 * white-key index from 0 to 6, and black-key names share a neighbouring white key's index.
 * Equality and hashing both depend on name and octave only.
 */
using UnityEngine;
using System.Collections.Generic;
using ADNoteName = Note.NoteName;

[System.Serializable]
public class Note
{
    public NoteName name;
    public int octave = 0;

    public Note(ADNoteName name, int octave)
    {
        this.name = name;
        this.octave = octave;
    }

    public const int MIDI_C4 = 60;
    public const int NOTES_PER_OCTAVE = 12;
    public const int WHITE_NOTES_PER_OCTAVE = 7;

    public enum NoteName
    {
        C,
        Cs,
        D,
        Eb,
        E,
        F,
        Fs,
        G,
        Gs,
        A,
        Bb,
        B
    }

    public override string ToString()
    {
        return string.Format("{0}{1}", name, octave);
    }

    public int GetMidiValue()
    {
        // Example: A4 is 60 + 9 + 0 = 69, and C3 is 60 + 0 − 12 = 48.
        return MIDI_C4 + (int)name + ((octave - 4) * NOTES_PER_OCTAVE);
    }

    public int ToInt12()
    {
        // Semitones counted from C0, so C0 is 0 and A4 is 48 + 9 = 57.
        int x = octave * NOTES_PER_OCTAVE;
        x += (int)name;
        return x;
    }

    static Note()
    {
        Dictionary<ADNoteName, int> notes8 = new Dictionary<ADNoteName, int>();
        notes8.Add(ADNoteName.C, 0);
        notes8.Add(ADNoteName.Cs, 0);
        notes8.Add(ADNoteName.D, 1);
        notes8.Add(ADNoteName.Eb, 2);
        notes8.Add(ADNoteName.E, 2);
        notes8.Add(ADNoteName.F, 3);
        notes8.Add(ADNoteName.Fs, 3);
        notes8.Add(ADNoteName.G, 4);
        notes8.Add(ADNoteName.Gs, 4);
        notes8.Add(ADNoteName.A, 5);
        notes8.Add(ADNoteName.Bb, 6);
        notes8.Add(ADNoteName.B, 6);

        Note.notes8 = notes8;
    }

    static Dictionary<ADNoteName, int> notes8;

    public int ToInt8()
    {
        // White keys counted from C0. E4 and Eb4 both give 28 + 2 = 30, because Eb maps to E's
        // index.
        int x = octave * WHITE_NOTES_PER_OCTAVE;
        x += notes8[name];
        return x;
    }

    public override bool Equals(object other)
    {
        Note otherNote = other as Note;
        if (otherNote == null || otherNote.name != name || otherNote.octave != octave)
        {
            return false;
        }
        return true;
    }

    public override int GetHashCode()
    {
        // The string form, such as "A4", is built only from name and octave, so equal notes always
        // hash alike.
        return ToString().GetHashCode();
    }
}
