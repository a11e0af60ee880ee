/*
 * An InputField that disables every PlayNoteWithKeyboard in the scene while it is selected and
 * re-enables them on deselect. When editing ends, it clears the EventSystem selection, which in
 * turn deselects the field, unless a selection change is already in progress.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class DeactivatePianoKeysOnEdit : InputField
{
    protected override void Start()
    {
        onEndEdit.AddListener(EndEditHandler);
    }

    private void EndEditHandler(string newValue)
    {
        // The EventSystem refuses SetSelectedGameObject while a selection change is already
        // underway, so the call is skipped.
        if (EventSystem.current.alreadySelecting)
        {
            return;
        }

        EventSystem.current.SetSelectedGameObject(null);
    }

    public override void OnDeselect(BaseEventData eventData)
    {
        base.OnDeselect(eventData);
        Deselected();
    }

    public override void OnSelect(BaseEventData eventData)
    {
        base.OnSelect(eventData);
        Selected();
    }

    private void Selected()
    {
        SetAllKeyboardNotesEnabled(false);
    }

    private void SetAllKeyboardNotesEnabled(bool value)
    {
        // FindObjectsOfType returns only active objects, so keys on inactive objects keep their
        // enabled state.
        foreach (var key in Object.FindObjectsOfType<PlayNoteWithKeyboard>())
        {
            key.enabled = value;
        }
    }

    private void Deselected()
    {
        SetAllKeyboardNotesEnabled(true);
    }
}
