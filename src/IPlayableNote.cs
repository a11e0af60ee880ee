/*
 * A Note with a playing flag that announces itself through OnPlay and OnStop.
 */
using System;

public interface IPlayableNote
{
    Note Note { get; }
    bool IsPlaying { get; }

    event Action<IPlayableNote> OnPlay;
    event Action<IPlayableNote> OnStop;
}
