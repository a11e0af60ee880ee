/// <summary>
/// A staff position made of a block index and a time division within that block, settable only
/// through the constructor.
/// </summary>
public struct StaffCursor
{
    public int Block { get; private set; }
    public int TimeDivision { get; private set; }

    public StaffCursor(int block, int timeDivision)
    {
        Block = block;
        TimeDivision = timeDivision;
    }
}
