/*
 * Uses the first active MonoBehaviour implementing ISynth, or null if none.
 */
using System.Linq;
using UnityEngine;
public class PlayInstrumentWithGlobalSynth : PlayInstrumentWithSynth
{
	protected override ISynth GetSynth()
	{
		return Object.FindObjectsOfType<MonoBehaviour>().OfType<ISynth>().FirstOrDefault();
	}
}
