/*
 * Pulses once at Start, then every secondsBetweenPulses of real time, unaffected by
 * Time.timeScale. The loop ends if the object is deactivated, and Start won't run again to restart
 * it.
 */
using UnityEngine;

public class TimedPulseGenerator : PulseGenerator
{
    public float secondsBetweenPulses;

    void Start()
    {
        StartCoroutine(TimedPulsesRoutine());
    }

    private System.Collections.IEnumerator TimedPulsesRoutine()
    {
        while (true)
        {
            Pulse();
            yield return new WaitForSecondsRealtime(secondsBetweenPulses);
        }
    }
}
