/*
 * Sets the global tempo to the UI element's value, parsed as an integer, each time the base class
 * calls OnStartAndChange.
 */
using Torravan.UI;
using UnityEngine;

public class SetGlobalTempoOnToggle : GenericUIElementValueHandler
{
    protected override void OnStartAndChange()
    {
        SetGlobalTempo();
    }

    private void SetGlobalTempo()
    {
        Singleton<GlobalTempo>.Instance.Tempo = int.Parse(element.Value);
    }
}
