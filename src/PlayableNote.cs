using System;
using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// A key of the keyboard: held down by the pointer or by Play until Stop.
/// </summary>
public class PlayableNote : MonoBehaviour, IPlayableNote, IPointerDownHandler, IPointerUpHandler
{
    [SerializeField]
    private Note note;

    public Note Note
    {
        get { return note; }
        set { note = value; }
    }

    public bool IsPlaying { get; private set; }

    public event Action<IPlayableNote> OnPlay;
    public event Action<IPlayableNote> OnStop;

    /// <summary>
    /// Does nothing while already playing.
    /// </summary>
    public void Play()
    {
        if (IsPlaying) return;
        IsPlaying = true;
        OnPlay.SafeInvoke(this);
    }

    /// <summary>
    /// Does nothing while silent.
    /// </summary>
    public void Stop()
    {
        if (!IsPlaying) return;
        IsPlaying = false;
        OnStop.SafeInvoke(this);
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        Play();
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        Stop();
    }
}
