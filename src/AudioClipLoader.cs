/*
 * Base for components that return an AudioClip for a note name.
 */
using UnityEngine;
public abstract class AudioClipLoader : MonoBehaviour
{
	public abstract AudioClip GetClip(string note);
}
