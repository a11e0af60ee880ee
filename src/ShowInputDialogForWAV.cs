/*
 * Show makes this object's WAV export the dialog's only action, replacing earlier listeners, then
 * activates the dialog.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShowInputDialogForWAV : MonoBehaviour {
	public CallActionOnDisable dialog;
	
	public void Show() {
		ExportWAVWithUIData export = GetComponent<ExportWAVWithUIData>();

		dialog.action.RemoveAllListeners();
		dialog.action.AddListener(export.Export);
		dialog.gameObject.SetActive(true);
	}
}
