/*
 * Write-only signature sink that shows the signature's pulses and base note in two Text fields.
 */
using UnityEngine;
using UnityEngine.UI;

public class TextMeasure : MonoBehaviour, ISignatureSet
{
    public Text upperNumberText;
    public Text lowerNumberText;

    public Signature Signature
    {
        set
        {
            upperNumberText.text = value.pulses.ToString();
            lowerNumberText.text = value.baseNote.ToString();
        }
    }
}
