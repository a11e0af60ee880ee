/*
 * A source of NoteON and NoteOFF events, each carrying the Note concerned.
 */
using System;

public interface IDigitalInstrument
{
    event Action<Note> NoteON;
    event Action<Note> NoteOFF;
}
