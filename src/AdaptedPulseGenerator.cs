/*
 * Emits pulses on a real-time schedule whose spacing depends on where the staff cursor sits in its
 * block's measure. After each pulse, the deadline grows by the duration of the cursor's current
 * position. Beat positions last timeMultiplierForBeatPositions times an even share, and the other
 * positions split the rest so a measure still totals TimePerMeasure. Timing restarts from the
 * current real time whenever the component is enabled.
 */
using Zenject;
using UnityEngine;

public class AdaptedPulseGenerator : PulseGenerator
{
    public bool pulseOnEnable = false;

    private Staff staff;
    private IStaffCursorGetter cursorHandler;

    private float timeToAdvanceCursor;

    [Inject]
    public void Inject(Staff staff, StaffCursorHandler handler)
    {
        this.staff = staff;
        this.cursorHandler = handler;
    }

    void OnEnable()
    {
        timeToAdvanceCursor = Time.realtimeSinceStartup;
        if (pulseOnEnable)
        {
            Pulse();
        }
        // The duration is read after Pulse, so it uses whatever cursor the notified tickables
        // left.
        SetTimeToAdvanceCursor();
    }

    private void SetTimeToAdvanceCursor()
    {
        timeToAdvanceCursor += CurrentPositionDuration();
    }

    public float timeMultiplierForBeatPositions = 1;

    private float CurrentPositionDuration()
    {
        float originalPositionTime = CursorBlock.TimePerMeasure / CursorBlock.PositionsPerMeasure;

        // Example: TimePerMeasure 2, 8 positions, 4 beats gives an even share of 0.25. With
        // multiplier 1.2, beats take 0.3 each (1.2 in total), and (2 − 1.2) / (0.25 × 4) = 0.8, so
        // each other position takes 0.2.
        float normalPositionTime = (CursorBlock.TimePerMeasure - (timeMultiplierForBeatPositions * originalPositionTime * CursorBlock.BeatsPerMeasure)) / (originalPositionTime * (CursorBlock.PositionsPerMeasure - CursorBlock.BeatsPerMeasure));

        return originalPositionTime * (!IsCursorInBeatPosition() ? normalPositionTime : timeMultiplierForBeatPositions);
    }

    private Block CursorBlock => staff.blocks[cursorHandler.CurrentCursor.Block];

    public bool IsCursorInBeatPosition()
    {
        // Integer division: 8 positions and 4 beats gives a step of 2, so divisions 0, 2, 4 and 6
        // are beats.
        return CursorEveryPositions(CursorBlock.PositionsPerMeasure / CursorBlock.BeatsPerMeasure);
    }

    public bool CursorEveryPositions(int positions)
    {
        return (cursorHandler.CurrentCursor.TimeDivision % positions) == 0;
    }

    private void Update()
    {
        // At most one pulse per frame. The deadline advances from the previous deadline, not from
        // the current time, so a late frame doesn't shift later pulses.
        if (Time.realtimeSinceStartup > timeToAdvanceCursor)
        {
            Pulse();
            SetTimeToAdvanceCursor();
        }
    }
}
