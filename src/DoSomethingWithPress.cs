using UnityEngine;

/// <summary>
/// Probablemente este script esté bueno para presionar notas, idealmente en la próxima iteración del juego deberían basarse en esto.
/// El problema que tienen es que arranca a presionarlo cuando presionás el click, es más, el click voltea cuando presionás la nota.
/// Las notas tienen un constructor que recibe estas cositas, lo hace más dificil.
/// Por lo demás, estaría bueno porque conservás el delay, conservás la aceleración, que es configurable...
/// </summary>
public abstract class DoSomethingWithPress : MonoBehaviour
{
    public float maxTimeBetweenEvents = 0.2f;
    public float accelerationFactor = 0.8f;

    private float timeBetweenEvents;
    private float lockCursorUntilTime;

    protected abstract void ExecuteOutput();

    protected void Start()
    {
        ResetTimeBetweenEvents();
    }

    private void ResetTimeBetweenEvents()
    {
        timeBetweenEvents = maxTimeBetweenEvents;
        lockCursorUntilTime = 0;
    }

    protected void TriggerInput()
    {
        // Presses before the lock time ends are ignored.
        if (Time.realtimeSinceStartup < lockCursorUntilTime)
        {
            return;
        }
        LockAndAccelerate();
        ExecuteOutput();
    }

    private void LockAndAccelerate()
    {
        // Each output shortens the next gap: 0.2, 0.16, 0.128 seconds with the default factor 0.8.
        // A factor at or above 1 never speeds up.
        lockCursorUntilTime = Time.realtimeSinceStartup + timeBetweenEvents;
        timeBetweenEvents *= accelerationFactor;
    }

    protected void TriggerResetInput()
    {
        // Releasing restores the full delay and clears the lock, so the next press fires at once.
        ResetTimeBetweenEvents();
    }
}
