/*
 * A reusable confirm/cancel dialog: Prompt stores two callbacks and shows the object, and either
 * button hides it and then runs its stored callback if set. Start wires the buttons and hides the
 * dialog.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class ConfirmScreen : MonoBehaviour
{
    [SerializeField]
    private Button confirmButton;
    [SerializeField]
    private Button cancelButton;

    private UnityAction currentConfirmAction;
    private UnityAction currentCancelAction;

    void Start()
    {
        confirmButton.onClick.AddListener(ConfirmClickHandler);
        cancelButton.onClick.AddListener(CancelClickHandler);
        Close();
    }

    void ConfirmClickHandler()
    {
        // Hiding before the callback means a callback that calls Prompt again leaves the dialog
        // shown.
        Close();
        if (currentConfirmAction != null)
        {
            currentConfirmAction();
        }
    }

    void CancelClickHandler()
    {
        Close();
        if (currentCancelAction != null)
        {
            currentCancelAction();
        }
    }

    public void Prompt(UnityAction confirmAction, UnityAction cancelAction) 
    {
        // Each call replaces any pending callbacks; a null action makes that button only close.
        currentConfirmAction = confirmAction;
        currentCancelAction = cancelAction;
        this.gameObject.SetActive(true);
    }

    public void Close()
    {
        this.gameObject.SetActive(false);
    }
}
