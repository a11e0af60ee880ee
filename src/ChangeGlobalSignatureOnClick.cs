/// <summary>
/// On button output, steps the global signature diff places through availableSignatures, using Mod
/// with the list's count to keep the new index inside the list, and assigns that entry as the
/// global signature.
/// </summary>
public class ChangeGlobalSignatureOnClick : DoSomethingWithButtonPress
{
    public int diff;

    protected override void ExecuteOutput()
    {
        int index = Singleton<GlobalSignature>.Instance.availableSignatures.IndexOf(Singleton<GlobalSignature>.Instance.Signature);
        int newIndex = (index + diff).Mod(Singleton<GlobalSignature>.Instance.availableSignatures.Count);
        Singleton<GlobalSignature>.Instance.Signature = Singleton<GlobalSignature>.Instance.availableSignatures[newIndex];
    }
}
