/// <summary>
/// On button output, adds diff to the global tempo, reading it through ITempoGet and writing it
/// through ITempoSet, both resolved to the GlobalTempo singleton.
/// </summary>
public class ChangeGlobalTempoOnClick : DoSomethingWithButtonPress
{
    public int diff;

    protected override void ExecuteOutput()
    {
        TempoHandlerToSet.Tempo = CurrentTempoHandler.Tempo + diff;
    }

    private ITempoGet CurrentTempoHandler => Singleton<GlobalTempo>.Instance;
    private ITempoSet TempoHandlerToSet => Singleton<GlobalTempo>.Instance;
}
