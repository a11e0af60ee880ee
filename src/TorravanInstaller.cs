using UnityEngine;

/// <summary>
/// Base of the components that hand a global value to the setters on their GameObject.
/// </summary>
public abstract class TorravanInstaller : MonoBehaviour
{
}
