using System;
using UnityEngine;

/// <summary>
/// Announces beats; subclasses decide when, and listeners such as PlayMetronomeWithWAV make them
/// heard.
/// </summary>
public class Metronome : MonoBehaviour
{
    public event Action OnHighBeat;
    public event Action OnLowBeat;

    public void HighBeat()
    {
        OnHighBeat.SafeInvoke();
    }

    public void LowBeat()
    {
        OnLowBeat.SafeInvoke();
    }
}
