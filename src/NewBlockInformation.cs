/*
 * Write-only UI sink: setting Tempo shows text such as "120 bpm", and setting Signature shows
 * pulses over baseNote, such as "3/4".
 */
using UnityEngine;
using UnityEngine.UI;

public class NewBlockInformation : MonoBehaviour, ITempoSet, ISignatureSet
{

    public Text tempoText;
    public Text signatureText;

    public int Tempo
    {
        set
        {
            tempoText.text = value.ToString() + " bpm";
        }
    }

    public Signature Signature
    {
        set
        {
            signatureText.text = value.pulses.ToString() + "/" + value.baseNote.ToString();
        }
    }

}
