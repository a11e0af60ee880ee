/*
 * Binds the characters of keys to the notes in KeysToBind, placed relative to CurrentOctave. Each
 * time CurrentOctave is set, the keys this binder bound are stopped and cleared, and the new
 * octave is bound. boundKeys remembers only this binder's own bindings, so clearing them leaves
 * keys bound by other binders untouched.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System.Linq;

public class KeyBinderOctave : MonoBehaviour, IKeyBinder
{
    public string keys = "q2w3er5t6y7ui";

    public IEnumerable<PlayNoteWithKeyboard> KeysToBind
    {
        get;
        set;
    }

    public int MinOctave = 2;
    public int MaxOctave = 5;

    [SerializeField]
    private int _currentOctave = 2;

    /// <summary>
    /// Holds only the keys this binder gave a character to. UnbindAndStopCurrentKeys empties it.
    /// </summary>
    private HashSet<PlayNoteWithKeyboard> boundKeys = new HashSet<PlayNoteWithKeyboard>();

    public void BindKeys()
    {
        BindCurrentOctave();
    }

    public int CurrentOctave
    {
        get
        {
            return _currentOctave;
        }
        set
        {
            // This runs even when the value is unchanged, so setting the same octave still stops
            // and rebinds its keys.
            UnbindAndStopCurrentKeys();
            _currentOctave = value;
            BindCurrentOctave();
        }
    }

    private void UnbindAndStopCurrentKeys()
    {
        foreach (PlayNoteWithKeyboard key in boundKeys)
        {
            StopKey(key);
            BindKey(key, string.Empty);
        }
        boundKeys.Clear();
    }

    private void StopKey(PlayNoteWithKeyboard key)
    {
        key.PlayableNote.Stop();
    }

    private void BindKey(PlayNoteWithKeyboard keyToBind, string keyForNote)
    {
        keyToBind.Bind(keyForNote, RequiredCaseType.Any);
    }

    public void BindCurrentOctave()
    {
        foreach (PlayNoteWithKeyboard keyToBind in KeysToBind)
        {
            string keyForNote = GetKeyForNote(keyToBind.PlayableNote.Note);
            // A key is bound only when it is still free and a character exists for its note. A key
            // already taken by another binder keeps that binding, yet its input field is still
            // locked.
            if (keyToBind.Key == string.Empty && keyForNote != string.Empty)
            {
                BindKey(keyToBind, keyForNote);
                boundKeys.Add(keyToBind);
            }
            LockKey(keyToBind);
        }
    }

    private string GetKeyForNote(Note note)
    {
        // The note's offset inside the octave, plus a whole octave of NOTES_PER_OCTAVE for each
        // octave above CurrentOctave. Offsets outside the 13 characters of keys give an empty
        // string.
        int index = (int)note.name + (note.octave - CurrentOctave) * Note.NOTES_PER_OCTAVE;
        if (index < 0 || index >= keys.Length) return string.Empty;
        return keys.Substring(index, 1);
    }

    private void LockKey(PlayNoteWithKeyboard key)
    {
        key.GetComponentInChildren<NoteKeyboardInputField>().InputField.interactable = false;
    }
}
