/// <summary>
/// Contract for switching a tie on or off through a boolean.
/// </summary>
public interface ITieSet
{
    void SetTie(bool tie);
}
