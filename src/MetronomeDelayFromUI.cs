/*
 * Reads a UI element's value as a percentage and sets the sibling MetronomeForCursor's
 * normalizedTimeInsidePositionForBeat from it, so "25" becomes 0.25.
 */
using UnityEngine;
using Torravan.UI;

public class MetronomeDelayFromUI : GenericUIElementValueHandler
{
    public GenericUIElement UIElement;

    private MetronomeForCursor metronome;

    protected override GenericUIElement GetElement()
    {
        return UIElement;
    }

    protected override void OnStart()
    {
        metronome = GetComponent<MetronomeForCursor>();
    }

    protected override void OnStartAndChange()
    {
        metronome.normalizedTimeInsidePositionForBeat = float.Parse(element.Value) / 100f;
    }
}
