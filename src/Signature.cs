/// <summary>
/// Time signature: pulses per measure over the base note, so 6/8 is pulses 6, baseNote 8.
/// Compared by value.
/// </summary>
[System.Serializable]
public class Signature
{
    public int pulses;
    public int baseNote;

    public Signature(int pulses, int baseNote)
    {
        this.pulses = pulses;
        this.baseNote = baseNote;
    }

    public override bool Equals(object other)
    {
        return other is Signature otherSignature && otherSignature.pulses == pulses && otherSignature.baseNote == baseNote;
    }

    public override int GetHashCode()
    {
        return pulses * 31 + baseNote;
    }

    public static bool operator ==(Signature a, Signature b)
    {
        return ReferenceEquals(a, b) || (!ReferenceEquals(a, null) && a.Equals(b));
    }

    public static bool operator !=(Signature a, Signature b)
    {
        return !(a == b);
    }
}
