// Stand-in for the game engine's pointer and text input, driven by the host (not the engine itself).
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace UnityEngine
{
    public static partial class EngineLoop
    {
        /// <summary>
        /// Pointer down, one frame, then pointer up.
        /// </summary>
        public static void Click(GameObject go)
        {
            PointerDown(go);
            Step();
            PointerUp(go);
        }

        /// <summary>
        /// Selects go when it is an interactable InputField and clears the selection otherwise;
        /// then pointer down on go's active handlers.
        /// </summary>
        public static void PointerDown(GameObject go)
        {
            InputField field = go.GetComponent<InputField>();
            EventSystem.current.SetSelectedGameObject(field != null && field.interactable ? go : null);
            PointerEventData eventData = new PointerEventData(EventSystem.current);
            foreach (IPointerDownHandler handler in go.GetComponents<IPointerDownHandler>())
            {
                if (EventSystem.IsActive(handler))
                {
                    handler.OnPointerDown(eventData);
                }
            }
        }

        /// <summary>
        /// Pointer up on go's active handlers; then its Button's onClick when the Button is
        /// enabled and interactable.
        /// </summary>
        public static void PointerUp(GameObject go)
        {
            PointerEventData eventData = new PointerEventData(EventSystem.current);
            foreach (IPointerUpHandler handler in go.GetComponents<IPointerUpHandler>())
            {
                if (EventSystem.IsActive(handler))
                {
                    handler.OnPointerUp(eventData);
                }
            }
            Button button = go.GetComponent<Button>();
            if (button != null && button.isActiveAndEnabled && button.interactable)
            {
                button.onClick.Invoke();
            }
        }

        /// <summary>
        /// Sets the value of go's Slider; or selects go's InputField, sets its text, ends the edit
        /// and, if the field is still selected, clears the selection. A field that is not
        /// interactable takes no text.
        /// </summary>
        public static void Type(GameObject go, string text)
        {
            Slider slider = go.GetComponent<Slider>();
            if (slider != null)
            {
                slider.value = float.Parse(text, System.Globalization.CultureInfo.InvariantCulture);
                return;
            }
            InputField field = go.GetComponent<InputField>();
            if (!field.interactable)
            {
                return;
            }
            EventSystem.current.SetSelectedGameObject(go);
            field.text = text;
            field.onEndEdit.Invoke(text);
            if (EventSystem.current.currentSelectedGameObject == go)
            {
                EventSystem.current.SetSelectedGameObject(null);
            }
        }
    }
}
