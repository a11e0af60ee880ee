/*
 * Logs the Note of the IPlayableNote on this GameObject each time it starts or stops playing.
 * Start needs that component on the same object.
 */
using UnityEngine;

public class DebugNote : MonoBehaviour {

    private IPlayableNote note;
	// Use this for initialization
	void Start ()
    {
        note = GetComponent<IPlayableNote>();
        note.OnPlay += HandleNoteON;
        note.OnStop += HandleNoteOFF;
	}

    private void HandleNoteOFF(IPlayableNote note)
    {
        Debug.Log("Nota OFF: " + note.Note.ToString());
    }

    private void HandleNoteON(IPlayableNote note)
    {
        Debug.Log("Nota ON:" + note.Note.ToString());
    }
}
