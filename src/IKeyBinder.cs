using System.Collections.Generic;

/// <summary>
/// Gives computer keys to the keyboard's notes.
/// </summary>
public interface IKeyBinder
{
    IEnumerable<PlayNoteWithKeyboard> KeysToBind { get; set; }

    void BindKeys();
}
