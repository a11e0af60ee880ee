/*
 * Show makes this object's PDF export the dialog's only action, replacing earlier listeners, then
 * activates the dialog.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShowInputDialogForPDF : MonoBehaviour {
	public CallActionOnDisable dialog;
	
	public void Show() {
		ExportPDFWithUIData export = GetComponent<ExportPDFWithUIData>();

		dialog.action.RemoveAllListeners();
		dialog.action.AddListener(export.Export);
		dialog.gameObject.SetActive(true);
	}
}
