/*
 * Stops the console if it is Recording. From any other state, including Playing, it calls
 * StartRecording.
 */
using UnityEngine;

public class ToggleRecording : MonoBehaviour
{
    public PlayAndRecordConsole console;

    public void Toggle()
    {
        if (console.Status == PlayAndRecordConsole.StateType.Recording)
        {
            console.StopRecording();
        }
        else
        {
            console.StartRecording();
        }
    }
}
