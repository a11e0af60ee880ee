/*
 * Keeps the shared Signature, first Signature(4, 4), and fires OnSignatureChange on every set,
 * even an unchanged one; the setter never checks the value against availableSignatures.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class GlobalSignature : MonoBehaviour, ISignatureGet, ISignatureSet
{
    public List<Signature> availableSignatures = new List<Signature>
    {
        new Signature(2, 4),
        new Signature(3, 4),
        new Signature(4, 4),
        new Signature(6, 8)
    };

    private Signature signature = new Signature(4, 4);

    public event Action OnSignatureChange;

    public Signature Signature
    {
        get { return signature; }
        set
        {
            signature = value;
            OnSignatureChange.SafeInvoke();
        }
    }
}
