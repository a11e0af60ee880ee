using UnityEngine;

/// <summary>
/// Plays the PlayableNote beside it while its bound computer key is held.
/// </summary>
public class PlayNoteWithKeyboard : MonoBehaviour
{
    private RequiredCaseType caseType;

    public PlayableNote PlayableNote
    {
        get { return GetComponent<PlayableNote>(); }
    }

    /// <summary>
    /// Key name as Input takes it, such as "q"; empty when unbound.
    /// </summary>
    public string Key { get; private set; } = string.Empty;

    public void Bind(string key, RequiredCaseType caseType)
    {
        Key = key;
        this.caseType = caseType;
    }

    private void Update()
    {
        if (Key == string.Empty) return;
        if (Input.GetKeyDown(Key) && CaseMatches()) PlayableNote.Play();
        if (Input.GetKeyUp(Key)) PlayableNote.Stop();
    }

    private bool CaseMatches()
    {
        bool shift = Input.GetKey(KeyCode.LeftShift) || Input.GetKey(KeyCode.RightShift);
        switch (caseType)
        {
            case RequiredCaseType.Upper: return shift;
            case RequiredCaseType.Lower: return !shift;
            default: return true;
        }
    }
}
