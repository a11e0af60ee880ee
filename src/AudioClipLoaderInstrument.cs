using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Loads each note's clip from the chosen instrument's folder under WAV/.
/// </summary>
public class AudioClipLoaderInstrument : AudioClipLoader, IInstrumentSetHandler
{
    /// <summary>
    /// One folder per instrument, relative to WAV/ and ending in "/", or "" for WAV/ itself.
    /// </summary>
    public List<string> instrumentFolders = new List<string> { "" };

    private int currentInstrument;

    public void SetInstrument(int index)
    {
        currentInstrument = index;
    }

    public override AudioClip GetClip(string note)
    {
        return Resources.Load<AudioClip>("WAV/" + instrumentFolders[currentInstrument] + note);
    }
}
