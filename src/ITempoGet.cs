/*
 * Read-only integer tempo with an event for signalling tempo changes.
 */
using System;

public interface ITempoGet
{
    int Tempo { get; }

    event Action OnTempoChanged;
}
