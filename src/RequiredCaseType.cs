/// <summary>
/// Letter-case requirement: any case, lowercase only, or uppercase only.
/// </summary>
public enum RequiredCaseType
{
    Any,
    Lower,
    Upper
}
