/*
 * Base class whose Pulse calls Tick on each listed component. Every entry must implement
 * ITickable, or the cast throws.
 */
using System.Collections.Generic;
using UnityEngine;

public class PulseGenerator : MonoBehaviour
{
    public List<Component> TickablesToNotify;

    protected void Pulse()
    {
        foreach (Component simpleTickable in TickablesToNotify)
        {
            ((ITickable)simpleTickable).Tick();
        }
    }
}
