using System;
using System.Collections.Generic;
using Torravan.UI;
using UnityEngine.Events;
using UnityEngine.UI;

public class UIGenericInputFieldAdapter : UIGenericAdapter<InputField>
{
    private readonly Dictionary<Action, UnityAction<string>> listeners = new Dictionary<Action, UnityAction<string>>();

    /// <summary>
    /// Value reads the current text; listeners are keyed by callback so the same one can be removed
    /// later.
    /// </summary>
    public override string Value => element.text;

    protected override void AddCallbackForValueChanged(Action callback)
    {
        // Poner en el tutorial que la persona debe modificarlo.
        // Lo hago así porque si manda algo cada vez que toca una letra sería muy molesto.
        UnityAction<string> listener = (newValue) => callback();
        // A null callback is still subscribed, but it cannot be removed later.
        if (callback != null)
        {
            listeners[callback] = listener;
        }
        element.onEndEdit.AddListener(listener);
    }

    protected override void RemoveCallbackForValueChanged(Action callback)
    {
        if (callback != null && listeners.TryGetValue(callback, out UnityAction<string> listener))
        {
            element.onEndEdit.RemoveListener(listener);
            listeners.Remove(callback);
        }
    }
}
