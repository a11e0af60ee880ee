using UnityEngine;

namespace Torravan.UI
{
    /// <summary>
    /// Reacts to a GenericUIElement's value once at Start and again on every change.
    /// </summary>
    public abstract class GenericUIElementValueHandler : MonoBehaviour
    {
        protected GenericUIElement element;

        /// <summary>
        /// The element beside this component, unless overridden.
        /// </summary>
        protected virtual GenericUIElement GetElement()
        {
            return GetComponent<GenericUIElement>();
        }

        protected virtual void OnStart()
        {
        }

        protected abstract void OnStartAndChange();

        private void Start()
        {
            element = GetElement();
            OnStart();
            element.OnValueChanged += OnStartAndChange;
            OnStartAndChange();
        }
    }
}
