/*
 * Awake fetches the T component from the same GameObject into element, and every OnValueChanged
 * subscription or removal goes to the subclass, which attaches it to that component's own change
 * notification. Until Awake has run, element stays at its default value.
 */
using System;

namespace Torravan.UI
{
    /// <summary>
    /// A GenericUIElement over the T component beside it.
    /// </summary>
    public abstract class UIGenericAdapter<T> : GenericUIElement
    {
        protected T element;

        private void Awake()
        {
            element = GetComponent<T>();
        }

        public override event Action OnValueChanged
        {
            add { AddCallbackForValueChanged(value); }
            remove { RemoveCallbackForValueChanged(value); }
        }

        protected abstract void AddCallbackForValueChanged(Action callback);
        protected abstract void RemoveCallbackForValueChanged(Action callback);
    }
}
