/*
 * Keeps this object active only while the UI element's value equals valueForActive. It checks once
 * at start and again on every value change.
 */
using UnityEngine;

public class SetActiveFromUIValue : MonoBehaviour {
	public Torravan.UI.GenericUIElement uiElement;
	public string valueForActive;

    void Start() {
        uiElement.OnValueChanged += ValueChangedHandler;
        UpdateActive();
    }

	void ValueChangedHandler() {
		UpdateActive();
	}

	void UpdateActive() {
		this.gameObject.SetActive(uiElement.Value == valueForActive);
	}
}
