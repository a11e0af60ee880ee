/*
 * Writes any tempo set through ITempoSet into the attached InputField as text.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShowTempo : MonoBehaviour, ITempoSet {
	InputField text;

	void Awake() {
		 text = GetComponent<InputField>();
	}

	public int Tempo {
		set { text.text = value.ToString(); }
	}
}
