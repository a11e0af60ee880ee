/// <summary>
/// Write-only contract for handing an implementer a skin, given as a string.
/// </summary>
public interface ISkinSet
{
    string Skin {set;}
}
