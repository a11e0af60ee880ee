/*
 * Enables or disables every listed Behaviour from the UI element's value, parsed with bool.Parse,
 * which accepts "True" or "False" in any case.
 */
using UnityEngine;
using Torravan.UI;
using System.Collections.Generic;

public class ToggleIActivables : GenericUIElementValueHandler
{
    public List<Behaviour> Components;

    protected override void OnStartAndChange()
    {
        foreach (Behaviour component in Components)
        {
            component.enabled = bool.Parse(element.Value);
        }
    }
}
