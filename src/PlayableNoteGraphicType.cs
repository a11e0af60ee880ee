/// <summary>
/// Tells black-key graphics apart from white-key graphics for playable notes.
/// </summary>
public enum PlayableNoteGraphicType
{
    BlackKey,
    WhiteKey
}
