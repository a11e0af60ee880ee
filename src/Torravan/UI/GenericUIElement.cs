using System;
using UnityEngine;

namespace Torravan.UI
{
    /// <summary>
    /// A UI control seen through its value as text.
    /// </summary>
    public abstract class GenericUIElement : MonoBehaviour
    {
        public abstract string Value { get; }

        public abstract event Action OnValueChanged;
    }
}
