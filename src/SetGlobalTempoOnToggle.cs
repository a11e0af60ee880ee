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
        int value = int.Parse(element.Value);
    }
}
