using UnityEngine;
using UnityEngine.EventSystems;

public abstract class DoSomethingWithButtonPress : DoSomethingWithPress, IPointerDownHandler, IPointerUpHandler
{
    bool pointerIsDown = false;

    private void Update()
    {
        if (pointerIsDown)
        {
            // Fires every frame while held; timing in DoSomethingWithPress limits the actual rate.
            TriggerInput();
        }
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        pointerIsDown = true;
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        pointerIsDown = false;
        TriggerResetInput();
    }

    private void OnDisable()
    {
        // Clears the pressed state and the delay, so a release missed while disabled leaves it
        // neither stuck down nor repeating faster.
        pointerIsDown = false;
        TriggerResetInput();
    }
}
