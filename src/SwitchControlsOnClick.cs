/*
 * Each click of the attached Button increases the KeyBindingsSwitcher's ActiveBinderContainerIndex
 * by one.
 */
using UnityEngine;
using UnityEngine.UI;

public class SwitchControlsOnClick : MonoBehaviour {
	public KeyBindingsSwitcher keyBinder;
	Button button;

    void Start() {
        button = GetComponent<Button>();
        button.onClick.AddListener(OnClickHandler);
    }

    void OnClickHandler() {
		keyBinder.ActiveBinderContainerIndex++;
    }
}
