/*
 * Plays metronome beats that follow the staff cursor. Each cursor change, and each OnEnable,
 * checks whether the cursor is on a strong or weak beat of its block. If so, a coroutine waits
 * part of one position's duration before sounding the beat.
 */
using System.Collections;
using UnityEngine;
using Zenject;

public class MetronomeForCursor : Metronome
{

    private Staff staff;
    private StaffCursorHandler cursorGetter;

    public float normalizedTimeInsidePositionForBeat = 0.5f;

    [Inject]
    public void Inject(Staff staff, StaffCursorHandler cursorGetter)
    {
        this.staff = staff;
        this.cursorGetter = cursorGetter;
        cursorGetter.OnCursorChanged += CursorChangedHandler;

    }

    void OnEnable()
    {
        CursorChangedHandler();
    }


    private void CursorChangedHandler()
    {
        // The subscription made in Inject stays in place while the component is disabled, so this
        // check keeps a disabled metronome silent.
        if (!enabled) return;

        if (IsCursorInHighBeat())
        {
            StartCoroutine(WaitAndBeat(HighBeat));
        }
        else if (IsCursorInLowBeat())
        {
            StartCoroutine(WaitAndBeat(LowBeat));
        }
    }

    IEnumerator WaitAndBeat(System.Action beatAction)
    {
        // Position duration times the fraction. With TimePerMeasure 4, PositionsPerMeasure 4 and
        // the default 0.5, the beat comes 0.5 s after the cursor moves.
        float timeToWait = CursorBlock.TimePerMeasure / CursorBlock.PositionsPerMeasure * normalizedTimeInsidePositionForBeat;
        yield return new WaitForSecondsRealtime(timeToWait);
        beatAction.Invoke();
    }

    bool IsCursorInLowBeat()
    {
        Block block = CursorBlock;
        // When baseNote is 4, weak beats fall every PositionsPerMeasure / BeatsPerMeasure
        // positions. Otherwise they fall every 2 positions.
        return block.Signature.baseNote != 4 ? cursorGetter.CursorEveryPositions(2) : cursorGetter.CursorEveryPositions(block.PositionsPerMeasure / block.BeatsPerMeasure);
    }

    bool IsCursorInHighBeat()
    {
        Block block = CursorBlock;
        // When baseNote is 4, the strong beat is only at each measure start. Otherwise it is on
        // every beat. The high check runs first, so it wins when both match.
        return block.Signature.baseNote != 4 ? cursorGetter.CursorEveryPositions(block.PositionsPerMeasure / block.BeatsPerMeasure) : cursorGetter.CursorEveryPositions(block.PositionsPerMeasure);
    }

    public Block CursorBlock
    {
        get
        {
            return staff.blocks[cursorGetter.CurrentCursor.Block];
        }
    }
}
