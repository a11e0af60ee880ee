using UnityEngine;

public class UseGlobalSignature : TorravanInstaller
{
    private void Start()
    {
        // No initial pull here, unlike tempo, so the signature is applied only after the first
        // change.
        SignatureHandler.OnSignatureChange += UpdateValue;
    }

    /// <remarks>Update pull based en lugar de push para que tenga el mismo comportamiento que la tempo, 
    /// donde el script lo viene a buscar el script ticker.</remarks>
    private void UpdateValue()
    {
        // Looked up on each change, so set components added later still get updated.
        ISignatureSet[] updatableSigantureObjects = GetComponents<ISignatureSet>();
        foreach (ISignatureSet updatableSigantureObject in updatableSigantureObjects)
        {
            updatableSigantureObject.Signature = SignatureHandler.Signature;
        }
    }

    private ISignatureGet SignatureHandler => Singleton<GlobalSignature>.Instance;
}
