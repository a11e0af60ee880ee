/// <summary>
/// Sounds each key's note while the key plays.
/// </summary>
public class SimpleDigitalInstrument : DigitalInstrument
{
    protected override void OnNotePlayHandler(IPlayableNote note)
    {
        InvokeNoteON(note.Note);
    }

    protected override void OnNoteStopHandler(IPlayableNote note)
    {
        InvokeNoteOFF(note.Note);
    }
}
