using UnityEngine;

/// <summary>
/// Tells which chord a visual shows: the staff, the block index and the chord's start position.
/// </summary>
public class VisualChordNoteMetadata : MonoBehaviour
{
    public Staff staff;
    public int block;
    public int position;
}
