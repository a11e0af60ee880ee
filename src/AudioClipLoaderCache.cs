/*
 * Preloads at Start one Resources clip under WAV/ for each PlayableNote in the scene, keyed by
 * note string.
 */
using System.Collections.Generic;
using UnityEngine;
internal class AudioClipLoaderCache : AudioClipLoader
{
	private Dictionary<string, AudioClip> clips = new Dictionary<string, AudioClip>();
	private void Start()
	{
		IEnumerable<PlayableNote> notes = Object.FindObjectsOfType<PlayableNote>();
		foreach (PlayableNote note in notes)
		{
			clips[note.Note.ToString()] = Resources.Load<AudioClip>("WAV/" + note.Note.ToString());
		}
	}
	public override AudioClip GetClip(string note)
	{
		// Throws KeyNotFoundException for a note that was not loaded at Start.
		return clips[note];
	}
}
