using System;

public interface ISignatureGet
{
    Signature Signature { get; }

    /// <summary>
    /// Carries no value; subscribers read Signature again after it fires.
    /// </summary>
    event Action OnSignatureChange;
}
