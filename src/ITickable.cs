/// <summary>
/// Single-method contract for anything advanced one step per Tick call.
/// </summary>
public interface ITickable
{
    void Tick();
}
