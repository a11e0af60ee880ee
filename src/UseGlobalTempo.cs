using UnityEngine;

public class UseGlobalTempo : TorravanInstaller
{
    private void Start()
    {
        TempoHandler.OnTempoChanged += UpdateValue;
        // Pulled once at start so components get the current tempo before any change.
        UpdateValue();
    }

    private void OnDestroy()
    {
        TempoHandler.OnTempoChanged -= UpdateValue;
    }

    /// <remarks>Update pull based en lugar de push para que tenga el mismo comportamiento que la tempo, 
    /// donde el script lo viene a buscar el script ticker.</remarks>
    private void UpdateValue()
    {
        // Only components on this same GameObject are updated.
        ITempoSet[] updatableTempoObjects = GetComponents<ITempoSet>();
        foreach (ITempoSet updatableTempoObject in updatableTempoObjects)
        {
            updatableTempoObject.Tempo = TempoHandler.Tempo;
        }
    }

    private ITempoGet TempoHandler => Singleton<GlobalTempo>.Instance;
}
