/*
 * Clears every selection held by the scene's SelectionManager when the Button on this GameObject
 * is clicked.
 */
using UnityEngine;
using UnityEngine.UI;

public class UnselectNotesOnClick : MonoBehaviour
{
    private SelectionManager selectionManager;
    private Button button;

    private void Start()
    {
        // Both lookups run once, in Start.
        selectionManager = FindObjectOfType<SelectionManager>();
        button = GetComponent<Button>();
        button.onClick.AddListener(ClickHandler);
    }

    private void ClickHandler()
    {
        selectionManager.UnselectAll();
    }
}
