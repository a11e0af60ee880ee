using System.Collections.Generic;
using UnityEngine;
internal class AudioClipLoaderCache : AudioClipLoader
{
	private Dictionary<string, AudioClip> clips = new Dictionary<string, AudioClip>();
	private void Start()
	{
		IEnumerable<PlayableNote> enumerable = Object.FindObjectsOfType<PlayableNote>();
		foreach (PlayableNote item in enumerable)
		{
			clips[item.Note.ToString()] = Resources.Load<AudioClip>("WAV/" + item.Note.ToString());
		}
	}
	/// <summary>
	/// Throws for any note not held by a PlayableNote in the scene when Start ran.
	/// </summary>
	public override AudioClip GetClip(string note)
	{
		return clips[note];
	}
}
