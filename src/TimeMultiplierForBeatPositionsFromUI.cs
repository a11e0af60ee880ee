/*
 * Parses the UI element's value as a float into the sibling AdaptedPulseGenerator's
 * timeMultiplierForBeatPositions, which sets how long beat positions last relative to an even
 * split of the measure.
 */
using UnityEngine;
using Torravan.UI;

public class TimeMultiplierForBeatPositionsFromUI : GenericUIElementValueHandler
{
    public GenericUIElement UIElement;

    private AdaptedPulseGenerator pulseGenerator;

    protected override GenericUIElement GetElement()
    {
        return UIElement;
    }

    protected override void OnStart()
    {
        pulseGenerator = GetComponent<AdaptedPulseGenerator>();
    }

    protected override void OnStartAndChange()
    {
        pulseGenerator.timeMultiplierForBeatPositions = float.Parse(element.Value);
    }
}
