/*
 * Loads the note's clip from Resources under WAV/ on every request.
 */
using UnityEngine;
internal class AudioClipLoaderResources : AudioClipLoader
{
	public override AudioClip GetClip(string note)
	{
		return Resources.Load<AudioClip>("WAV/" + note);
	}
}
