/*
 * On Start, copies the serialized octave into the Note of each active PlayableNote on this object
 * and its children.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class AddOctaveToNotes : MonoBehaviour {
    [SerializeField]
    private int octave;

	// Use this for initialization
	void Start ()
    {
        IEnumerable<PlayableNote> notes = GetComponentsInChildren<PlayableNote>();
        foreach (PlayableNote note in notes)
        {
            note.Note.octave = octave;
        }
	}
}
