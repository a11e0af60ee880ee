/*
 * When the SelectionManager's selection changes, moves the StaffCursorHandler on this same
 * GameObject to the block and position held by the selected object's VisualChordNoteMetadata.
 */
using UnityEngine;

public class MoveCursorToSelection : MonoBehaviour
{

    private StaffCursorHandler cursorHandler;
    private SelectionManager selectionManager;

	// Use this for initialization
	void Start ()
    {
        cursorHandler = GetComponent<StaffCursorHandler>();
        selectionManager = FindObjectOfType<SelectionManager>();
        selectionManager.OnSelectionChanged += SelectionChangedHandler;
	}

    private void SelectionChangedHandler()
    {
        // An empty selection, or one with no chord-note metadata, leaves the cursor where it is.
        if (selectionManager.selectedObject == null) return;
        VisualChordNoteMetadata meta = selectionManager.selectedObject.GetComponentInChildren<VisualChordNoteMetadata>();
        if (meta == null) return;
        cursorHandler.SetCursor(meta.block, meta.position);
    }


}
