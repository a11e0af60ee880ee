/*
 * Converts the UI element's one-based value to zero-based and passes it to every active
 * MonoBehaviour that implements IInstrumentSetHandler.
 */
using System.Linq;
using Torravan.UI;
using UnityEngine;

public class SetGlobalInstrumentFromUI : GenericUIElementValueHandler
{
    protected override void OnStartAndChange()
    {
        foreach (var handler in Object.FindObjectsOfType<MonoBehaviour>().OfType<IInstrumentSetHandler>())
        {
            handler.SetInstrument(int.Parse(element.Value) - 1);
        }
    }
}
