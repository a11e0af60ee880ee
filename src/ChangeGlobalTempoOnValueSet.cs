/*
 * Sets the global tempo from an InputField when editing ends. Any exception from int.Parse, such
 * as on empty, non-numeric or out-of-range text, or from the setter is swallowed, and the tempo
 * stays unchanged.
 */
using UnityEngine;
using UnityEngine.UI;

public class ChangeGlobalTempoOnValueSet : MonoBehaviour
{
    InputField input;

    // Start is called before the first frame update
    void Start()
    {
        input = GetComponent<InputField>();

        input.onEndEdit.AddListener(OnEndEditHandler);
    }

    private ITempoSet TempoHandler => Singleton<GlobalTempo>.Instance;

    private void OnEndEditHandler(string newValue)
    {
        try
        {
            int tempo = int.Parse(newValue);
            TempoHandler.Tempo = tempo;
        }
        catch
        {

        }
    }
}
