/*
 * Invokes a UnityEvent each time the button base class fires its output.
 */
using UnityEngine;
using UnityEngine.Events;

public class ExecuteEventOnClick : DoSomethingWithButtonPress
{
    public UnityEvent OnClickOrHold;

    protected override void ExecuteOutput()
    {
        OnClickOrHold.Invoke();
    }
}
