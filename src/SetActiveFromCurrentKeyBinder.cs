/*
 * Keeps this object active only while the scene's KeyBindingsSwitcher has activateOnKeyBinderIndex
 * active. Start subscribes to changes and applies the current state once.
 */
using UnityEngine;

public class SetActiveFromCurrentKeyBinder : MonoBehaviour {
    public int activateOnKeyBinderIndex;
    KeyBindingsSwitcher keyBindingsSwitcher;

    void Start() {
        keyBindingsSwitcher = FindObjectOfType<KeyBindingsSwitcher>();
        keyBindingsSwitcher.OnActiveBinderChanged += ActiveBinderChangedHandler;
        ActiveBinderChangedHandler();
    }

    void ActiveBinderChangedHandler() {
        this.gameObject.SetActive(keyBindingsSwitcher.ActiveBinderContainerIndex == activateOnKeyBinderIndex);
    }
}
