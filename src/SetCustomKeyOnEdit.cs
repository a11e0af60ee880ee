/*
 * When editing ends in the child NoteKeyboardInputField, raises OnKeySet with this object's
 * PlayNoteWithKeyboard and the submitted text. Listeners learn which note player's key was edited.
 */
using System;
using UnityEngine;

public class SetCustomKeyOnEdit : MonoBehaviour {
    public event Action<PlayNoteWithKeyboard, string> OnKeySet;

    PlayNoteWithKeyboard noteWithKeyboard;
    NoteKeyboardInputField inputField;
    
    void Start() {
        noteWithKeyboard = GetComponent<PlayNoteWithKeyboard>();
        inputField = GetComponentInChildren<NoteKeyboardInputField>();

        inputField.InputField.onEndEdit.AddListener(OnEndEditHandler);
    }

    void OnEndEditHandler(string newValue) {
        OnKeySet.SafeInvoke(noteWithKeyboard, newValue);
    }
}
