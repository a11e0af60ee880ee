// Stand-in for the game engine's EventSystem (not the engine itself).
using System.Collections.Generic;

namespace UnityEngine.EventSystems
{
    /// <summary>
    /// Keeps the selected GameObject; changing it sends OnDeselect to the old one and OnSelect to
    /// the new one.
    /// </summary>
    public class EventSystem : MonoBehaviour
    {
        private static readonly List<EventSystem> enabledSystems = new List<EventSystem>();

        /// <summary>The last enabled EventSystem, or null.</summary>
        public static EventSystem current
        {
            get
            {
                enabledSystems.RemoveAll(system => system == null);
                // The most recently enabled system is returned here, whereas Unity's
                // EventSystem.current gives the first one in its list and also has a setter to
                // choose it.
                return enabledSystems.Count > 0 ? enabledSystems[enabledSystems.Count - 1] : null;
            }
        }

        public GameObject currentSelectedGameObject { get; private set; }

        public bool alreadySelecting { get; private set; }

        private void OnEnable()
        {
            enabledSystems.Add(this);
        }

        private void OnDisable()
        {
            enabledSystems.Remove(this);
        }

        public void SetSelectedGameObject(GameObject selected)
        {
            if (alreadySelecting)
            {
                Debug.LogError("Attempting to select " + selected + " while already selecting an object.");
                return;
            }

            alreadySelecting = true;
            try
            {
                if (selected == currentSelectedGameObject)
                {
                    return;
                }

                BaseEventData eventData = new BaseEventData(this);
                GameObject previous = currentSelectedGameObject;
                if (previous != null)
                {
                    foreach (IDeselectHandler handler in previous.GetComponents<IDeselectHandler>())
                    {
                        if (IsActive(handler))
                        {
                            handler.OnDeselect(eventData);
                        }
                    }
                }

                currentSelectedGameObject = selected;
                if (selected != null)
                {
                    foreach (ISelectHandler handler in selected.GetComponents<ISelectHandler>())
                    {
                        if (IsActive(handler))
                        {
                            handler.OnSelect(eventData);
                        }
                    }
                }
            }
            finally
            {
                alreadySelecting = false;
            }
        }

        /// <summary>Events reach only active and enabled components.</summary>
        internal static bool IsActive(object handler)
        {
            return !(handler is Behaviour behaviour) || behaviour.isActiveAndEnabled;
        }
    }
}
