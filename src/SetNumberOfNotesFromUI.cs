/*
 * Sets the sibling PianoSlideSelector's notesToShow from the chosen UI element's value, through
 * the base handler's start and change hooks.
 */
using Torravan.UI;
using UnityEngine;

public class SetNumberOfNotesFromUI : GenericUIElementValueHandler {
    public GenericUIElement UIElement;
    PianoSlideSelector slideSelector;
    
    protected override GenericUIElement GetElement() {
        return UIElement;
    }

    protected override void OnStart() {
        slideSelector = GetComponent<PianoSlideSelector>();
    }

    protected override void OnStartAndChange() {
        // The value must be integer text: "12" sets 12 notes, and non-numeric text makes int.Parse
        // throw.
        slideSelector.notesToShow = int.Parse(element.Value);
    }
}
