// Stand-in for the game engine's InputField (not the engine itself).
using UnityEngine.Events;

namespace UnityEngine.UI
{
    /// <summary>
    /// Holds typed text; the host sets text and raises onEndEdit (EngineLoop.Type).
    /// </summary>
    public class InputField : Selectable
    {
        public class SubmitEvent : UnityEvent<string>
        {
        }

        public string text = "";

        public SubmitEvent onEndEdit = new SubmitEvent();

        protected virtual void Start()
        {
        }
    }
}
