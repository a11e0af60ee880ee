using System.Collections;
using UnityEngine;
using Zenject;

/// <summary>
/// Count-in: beats one measure of a block, high then low, and disables itself once it is over.
/// </summary>
public class IndieMetronome : Metronome
{
    private Staff staff;

    [Inject]
    public void Inject(Staff staff)
    {
        this.staff = staff;
    }

    void Awake()
    {
        // Rests disabled; being enabled is what marks a count-in in progress.
        enabled = false;
    }

    public void Play(int block)
    {
        enabled = true;
        StartCoroutine(BeatOneMeasure(staff.blocks[block]));
    }

    public void Stop()
    {
        StopAllCoroutines();
        enabled = false;
    }

    IEnumerator BeatOneMeasure(Block block)
    {
        // 4/4 at tempo 120: four beats 0.5 s apart, the count-in ending 2 s after it starts.
        float timeBetweenBeats = block.TimePerMeasure / block.BeatsPerMeasure;
        for (int beat = 0; beat < block.BeatsPerMeasure; beat++)
        {
            if (beat == 0)
                HighBeat();
            else
                LowBeat();
            yield return new WaitForSecondsRealtime(timeBetweenBeats);
        }
        enabled = false;
    }
}
