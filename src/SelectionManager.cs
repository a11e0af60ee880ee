using System;
using UnityEngine;

/// <summary>
/// Holds the selected chord object; every change raises OnSelectionChanged.
/// </summary>
public class SelectionManager : MonoBehaviour
{
    public GameObject selectedObject;

    public event Action OnSelectionChanged;

    public void NotifySelection(GameObject selected)
    {
        selectedObject = selected;
        OnSelectionChanged.SafeInvoke();
    }

    public void UnselectAll()
    {
        selectedObject = null;
        OnSelectionChanged.SafeInvoke();
    }
}
