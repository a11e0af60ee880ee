/*
 * Keeps a user-defined key for each note, saved in PlayerPrefs under "keys" as one comma-joined
 * string of note text and key pairs, and applies it to the keys in KeysToBind. Start subscribes to
 * each SetCustomKeyOnEdit under keysContainer, then loads the map. An edit updates the map, saves
 * it and rebinds only the edited key.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class KeyBinderCustom : MonoBehaviour, IKeyBinder
{

    public GameObject keysContainer;
    public Dictionary<string, string> savedKeys;
    public LockCustomKeysOnToggle locker;

    public IEnumerable<PlayNoteWithKeyboard> KeysToBind
    {
        get;
        set;
    }

    // Use this for initialization
    void Start()
    {
        SubscribeToEvents();
        LoadSavedKeys();
    }

    private void SubscribeToEvents()
    {
        foreach (SetCustomKeyOnEdit input in keysContainer.GetComponentsInChildren<SetCustomKeyOnEdit>())
        {
            input.OnKeySet += OnKeySetHandler;
        }
    }

    private void LoadSavedKeys()
    {
        // Defaults are written only when nothing is saved yet. Either way, savedKeys ends up as
        // the copy read back from PlayerPrefs.
        InitializeDefaultKeys();
        UnSerializeSavedKeys();
    }

    private void InitializeDefaultKeys()
    {
        if (PlayerPrefs.HasKey("keys")) return;
        savedKeys = new Dictionary<string, string>();
        AddDefaultKey(Note.NoteName.C, 3, "z");
        // C3, E3 and G3 all map to "z", so one key press sounds all three.
        AddDefaultKey(Note.NoteName.E, 3, "z");
        AddDefaultKey(Note.NoteName.G, 3, "z");
        AddDefaultKey(Note.NoteName.C, 4, "q");
        AddDefaultKey(Note.NoteName.D, 4, "w");
        AddDefaultKey(Note.NoteName.E, 4, "e");
        AddDefaultKey(Note.NoteName.F, 4, "r");
        AddDefaultKey(Note.NoteName.G, 4, "t");
        AddDefaultKey(Note.NoteName.A, 4, "y");
        AddDefaultKey(Note.NoteName.C, 5, "i");
        AddDefaultKey(Note.NoteName.D, 5, "o");
        AddDefaultKey(Note.NoteName.E, 5, "p");
        SerializeSavedKeys();
    }

    private void AddDefaultKey(Note.NoteName noteName, int noteOctave, string key)
    {
        // Uses Add, so registering the same note twice would throw. Each default note here is
        // distinct.
        savedKeys.Add(new Note(noteName, noteOctave).ToString(), key);
    }

    public void BindKeys()
    {
        foreach (PlayNoteWithKeyboard keyToBind in KeysToBind)
        {
            BindKey(keyToBind);
        }

        // The locker is refreshed only after all keys are rebound, and only when one is assigned.
        if (locker != null) locker.Refresh();
    }

    private void BindKey(PlayNoteWithKeyboard keyToBind)
    {
        // Keys with no PlayableNote are skipped, because the key lookup needs its Note.
        if (keyToBind.PlayableNote == null) return;
        string keyForNote = GetKeyForNote(keyToBind.PlayableNote.Note);
        StopNoteIfKeyIsChanging(keyToBind, keyForNote);
        keyToBind.Bind(keyForNote, RequiredCaseType.Any);
    }

    private static void StopNoteIfKeyIsChanging(PlayNoteWithKeyboard keyToBind, string newKeyForNote)
    {
        // Stopping the note before the key changes keeps it from sounding on after the key that
        // would release it is unbound.
        if (keyToBind.Key != newKeyForNote)
        {
            keyToBind.PlayableNote.Stop();
        }
    }

    private string GetKeyForNote(Note note)
    {
        // A note with no saved key gets an empty string, which leaves that key unbound.
        if (!savedKeys.ContainsKey(note.ToString())) return string.Empty;
        return savedKeys[note.ToString()];
    }
    private void OnKeySetHandler(PlayNoteWithKeyboard keyboardKey, string key)
    {
        Note note = keyboardKey.PlayableNote.Note;
        savedKeys[note.ToString()] = key;
        SerializeSavedKeys();
        BindKey(keyboardKey);
    }

    private void SerializeSavedKeys()
    {
        List<string> keysList = new List<string>();
        foreach (KeyValuePair<string,string> noteKey in savedKeys)
        {
            // Each pair becomes two list items, key then value. A map {C4: q} is written as its
            // note text, then "q".
            keysList.Add("" + noteKey.Key);
            keysList.Add("" + noteKey.Value);
        }

        string keys = string.Join(",", keysList.ToArray());
        PlayerPrefs.SetString("keys", keys);
    }

    private void UnSerializeSavedKeys()
    {
        savedKeys = new Dictionary<string, string>();
        string keys = PlayerPrefs.GetString("keys");
        string[] noteKeyList = keys.Split(',');
        // Reads items two at a time, matching the note and key order that SerializeSavedKeys
        // writes.
        for (int i = 0; i < noteKeyList.Length; i = i + 2)
        {
            savedKeys.Add(noteKeyList[i], noteKeyList[i + 1]);
        }
    }
}
