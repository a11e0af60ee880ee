/// <summary>
/// Marks components that react to computer keys.
/// </summary>
public interface IKeyboardReactor
{
}
