/*
 * Holds the shared tempo, 60 unless set in the Inspector, and fires OnTempoChanged on every set,
 * equal or not.
 */
using System;
using UnityEngine;

public class GlobalTempo : MonoBehaviour, ITempoGetSet
{
    [SerializeField]
    private int tempo = 60;

    public event Action OnTempoChanged;

    public int Tempo
    {
        get { return tempo; }
        set
        {
            tempo = value;
            OnTempoChanged.SafeInvoke();
        }
    }
}
