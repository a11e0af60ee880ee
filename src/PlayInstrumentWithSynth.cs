/*
 * Forwards NoteON and NoteOFF events from the IDigitalInstrument on the same GameObject to the
 * ISynth that subclasses supply.
 */
using UnityEngine;
public abstract class PlayInstrumentWithSynth : MonoBehaviour
{
	public ISynth synth;
	private IDigitalInstrument instrument;
	protected abstract ISynth GetSynth();

	private void Start()
	{
		// Replaces any value already set on synth.
		synth = GetSynth();
		instrument = GetComponent<IDigitalInstrument>();
		instrument.NoteON += NoteON_Handler;
		instrument.NoteOFF += NoteOFF_Handler;
	}
	private void NoteON_Handler(Note note)
	{
		synth.NoteON(note);
	}
	private void NoteOFF_Handler(Note note)
	{
		synth.NoteOFF(note);
	}
}
