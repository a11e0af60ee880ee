/*
 * Invokes the configured UnityEvent each time this component is disabled.
 */
using UnityEngine;
using UnityEngine.Events;

public class CallActionOnDisable : MonoBehaviour
{
    public UnityEvent action;

    private void OnDisable()
    {
        action.Invoke();
    }
}
