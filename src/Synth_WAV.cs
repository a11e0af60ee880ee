/*
 * Plays each note on its own temporary GameObject and AudioSource, using clips from the scene's
 * AudioClipLoader and tracking sounding notes in activeNotes by note string. NoteOFF fades a note
 * out over fadeOutTime, then destroys its object.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
public class Synth_WAV : MonoBehaviour, ISynth
{
	private AudioClipLoader audioClipLoader;
	public float fadeOutTime = 0.2f;
	private Dictionary<string, AudioSource> activeNotes = new Dictionary<string, AudioSource>();
	private void Start()
	{
		audioClipLoader = Object.FindObjectOfType<AudioClipLoader>();
	}
	public void NoteON(Note note)
	{
		// StartCoroutine runs StopNoteWithFadeout up to its first yield at once, which removes the
		// key before the Add below; otherwise that Add would throw on a duplicate key.
		NoteOFF(note);
		PlayNoteInNewGameObject(note);
	}
	public void NoteOFF(Note note)
	{
		if (activeNotes.ContainsKey(note.ToString()))
		{
			StartCoroutine(StopNoteWithFadeout(note));
		}
	}
	private IEnumerator StopNoteWithFadeout(Note note)
	{
		AudioSource source = activeNotes[note.ToString()];
		activeNotes.Remove(note.ToString());
		float initialVolume = source.volume;
		float initialTime = Time.realtimeSinceStartup;
		while (Time.realtimeSinceStartup < initialTime + fadeOutTime)
		{
			// Linear fade on unscaled time: with fadeOutTime 0.2, volume is half its initial value
			// at 0.1 s. A fadeOutTime of zero skips the loop and stops at once.
			float t = (Time.realtimeSinceStartup - initialTime) / fadeOutTime;
			source.volume = Mathf.Lerp(initialVolume, 0f, t);
			yield return null;
		}
		source.Stop();
		Object.Destroy(source.gameObject);
	}
	private void PlayNoteInNewGameObject(Note note)
	{
		GameObject notePlayer = new GameObject("Note player: " + note);
		AudioSource audioSource = notePlayer.AddComponent<AudioSource>();
		audioSource.PlayOneShot(GetClipForNote(note), 0.5f);
		activeNotes.Add(note.ToString(), audioSource);
	}
	private AudioClip GetClipForNote(Note note)
	{
		return audioClipLoader.GetClip(note.ToString());
	}
}
