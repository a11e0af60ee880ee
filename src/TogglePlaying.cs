/*
 * Stops the console if it is Playing. From any other state it calls StartPlaying.
 */
using UnityEngine;

public class TogglePlaying : MonoBehaviour
{
    public PlayAndRecordConsole console;

    public void Toggle()
    {
        if (console.Status == PlayAndRecordConsole.StateType.Playing)
        {
            console.StopPlaying();
        }
        else
        {
            console.StartPlaying();
        }
    }
}
