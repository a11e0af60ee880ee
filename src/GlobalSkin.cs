/*
 * Holds the shared skin string, empty at start, and fires OnSkinChanged on every set, equal values
 * included.
 */
using System;
using UnityEngine;

public class GlobalSkin : MonoBehaviour, ISkinGet, ISkinSet
{
    private string skin = string.Empty;

    public event Action OnSkinChanged;

    public string Skin
    {
        get { return skin; }
        set
        {
            skin = value;
            OnSkinChanged.SafeInvoke();
        }
    }
}
