/// <summary>
/// Contract for switching a given note on and off, one call each.
/// </summary>
public interface ISynth
{
    void NoteON(Note note);
    void NoteOFF(Note note);
}
