using UnityEngine;

public class UseGlobalSignature : TorravanInstaller
{
    private void Start()
    {
        SignatureHandler.OnSignatureChange += UpdateValue;
        // Pulled once at start so components get the current signature before any change.
        UpdateValue();
    }

    private void OnDestroy()
    {
        SignatureHandler.OnSignatureChange -= UpdateValue;
    }

    /// <remarks>Update pull based en lugar de push para que tenga el mismo comportamiento que la tempo, 
    /// donde el script lo viene a buscar el script ticker.</remarks>
    private void UpdateValue()
    {
        // Looked up on each change, so set components added later still get updated.
        ISignatureSet[] updatableSignatureObjects = GetComponents<ISignatureSet>();
        foreach (ISignatureSet updatableSignatureObject in updatableSignatureObjects)
        {
            updatableSignatureObject.Signature = SignatureHandler.Signature;
        }
    }

    private ISignatureGet SignatureHandler => Singleton<GlobalSignature>.Instance;
}
