/*
 * Sets whether the console plays the metronome while recording, from the UI element's boolean
 * value.
 */
using Torravan.UI;

public class ToggleRecordingMetronome : GenericUIElementValueHandler
{
    public PlayAndRecordConsole console;

    protected override void OnStartAndChange()
    {
        console.PlayMetronomeOnRecording = bool.Parse(element.Value);
    }
}
