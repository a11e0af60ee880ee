/// <summary>
/// Background kinds for a measure: ordinary, ending a block, or ending a staff.
/// </summary>
public enum MeasureBackgroundTypes
{
    Normal,
    EndOfBlock,
    EndOfStaff
}
