/*
 * Keeps this object active only while the scene's SelectionManager has a selected object. It
 * re-checks on every selection change.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class ShowIffSelection : MonoBehaviour {
	SelectionManager selectionManager;

	void Start() {
		selectionManager = FindObjectOfType<SelectionManager>();
		selectionManager.OnSelectionChanged += SelectionChangedHandler;
		SelectionChangedHandler();
	}

	void SelectionChangedHandler() {
		this.gameObject.SetActive(selectionManager.selectedObject != null);
	}
}
