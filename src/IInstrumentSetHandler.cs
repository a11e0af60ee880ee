public interface IInstrumentSetHandler
{
    /// <summary>
    /// Zero-based index of the instrument.
    /// </summary>
    void SetInstrument(int index);
}
