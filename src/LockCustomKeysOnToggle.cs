using Torravan.UI;

/// <summary>
/// While its element says true, the custom keys' fields cannot be edited.
/// </summary>
public class LockCustomKeysOnToggle : GenericUIElementValueHandler
{
    public KeyBinderCustom keyBinder;

    public void Refresh()
    {
        // Before Start there is no element yet; Start refreshes then.
        if (element == null) return;
        bool locked = bool.Parse(element.Value);
        foreach (NoteKeyboardInputField field in keyBinder.keysContainer.GetComponentsInChildren<NoteKeyboardInputField>(true))
        {
            field.InputField.interactable = !locked;
        }
    }

    protected override void OnStartAndChange()
    {
        Refresh();
    }
}
