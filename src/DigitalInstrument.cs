/*
 * Abstract base for instruments. Start finds the IPlayableNote components under the configured
 * containers and routes their play and stop events to the two abstract handlers. Subclasses raise
 * NoteON and NoteOFF through the protected Invoke methods, which call SafeInvoke.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public abstract class DigitalInstrument : MonoBehaviour, IDigitalInstrument
{
    public List<GameObject> playableNotesContainers = new List<GameObject>();

    public event Action<Note> NoteON;
    public event Action<Note> NoteOFF;

    protected IEnumerable<IPlayableNote> playableNotes;

    protected abstract void OnNotePlayHandler(IPlayableNote note);
    protected abstract void OnNoteStopHandler(IPlayableNote note);


    protected void Start()
    {
        playableNotes = GetPlayableNotesInContainers();
        foreach (IPlayableNote note in playableNotes)
        {
            note.OnPlay += OnNotePlayHandler;
            note.OnStop += OnNoteStopHandler;
        }
    }

    private IEnumerable<IPlayableNote> GetPlayableNotesInContainers()
    {
        // An empty container list is filled with this GameObject, so the notes come from its own
        // children. This adds to the serialized list itself.
        if (playableNotesContainers.Count == 0) playableNotesContainers.Add(gameObject);
        List<IPlayableNote> notes = new List<IPlayableNote>();
        foreach (GameObject container in playableNotesContainers)
        {
            notes.AddRange(container.GetComponentsInChildren<IPlayableNote>());
        }
        return notes;
    }

    protected void InvokeNoteON(Note note)
    {
        NoteON.SafeInvoke(note);
    }

    protected void InvokeNoteOFF(Note note)
    {
        NoteOFF.SafeInvoke(note);
    }
}
