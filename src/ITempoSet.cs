/// <summary>
/// Write-only contract for assigning an integer tempo to an implementer.
/// </summary>
public interface ITempoSet
{
    int Tempo {set;}
}
