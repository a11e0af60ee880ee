/// <summary>
/// Write-only access to the signature, for code that only needs to set it.
/// </summary>
public interface ISignatureSet
{
    Signature Signature { set; }
}
