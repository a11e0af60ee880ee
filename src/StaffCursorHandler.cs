/*
 * Holds the current staff cursor and moves it across the injected staff's blocks, raising
 * OnCursorChanged after every SetCursor. Advancing inside a block stops at the last position of
 * its final measure, then jumps to the next block's position 0. In the last block the plain
 * advance has no upper bound. Backing up crosses to the previous block's last position, and adding
 * the first block moves the cursor to block 0.
 */
using System;
using UnityEngine;
using Zenject;

public class StaffCursorHandler : MonoBehaviour, IStaffCursorGetter
{
    public StaffCursor CurrentCursor { get; private set; }

    private Staff staff;

    public event Action OnCursorChanged;
    public event Action OnCursorChangeBlocked;

    [Inject]
    public void Inject(Staff staff)
    {
        this.staff = staff;
        this.staff.OnBlockAdded += BlockAddedHandler;
    }

    private void BlockAddedHandler(int blockNumber)
    {
        if (blockNumber == 0)
        {
            MoveCursorToBlock(0);
        }
    }

    public void AdvanceCursor()
    {
        // With no blocks, the default cursor (0, 0) already meets this, so nothing moves.
        if (CurrentCursor.Block >= staff.blocks.Count)
        {
            return;
        }

        int newValue = CurrentCursor.TimeDivision + 1;

        // The last block has no end check here; AdvanceCursorUntilLastPosition adds one.
        if (CurrentCursor.Block == staff.blocks.Count - 1)
        {
            SetCursor(CurrentCursor.Block, newValue);
        }
        else
        {
            if (newValue <= CursorBlock.GetMeasureInfoForPosition(CursorBlock.GetLastPosition()).lastPosition)
            {
                SetCursor(CurrentCursor.Block, newValue);
            }
            else
            {
                MoveCursorToBlock(CurrentCursor.Block + 1);
            }
        }
    }

    /// <summary>
    /// Avanza el cursor hasta el final del pentagrama si el mismo todavía no está al final
    /// </summary>
    public void AdvanceCursorUntilLastPosition()
    {
        if (CurrentCursor.Block == staff.blocks.Count - 1)
        {
            // At the staff's final position, this raises OnCursorChangeBlocked instead of moving.
            // With no blocks, Count − 1 is −1, so AdvanceCursor runs and returns early.
            if (CurrentCursor.TimeDivision == CursorBlock.GetMeasureInfoForPosition(CursorBlock.GetLastPosition()).lastPosition)
            {
                OnCursorChangeBlocked.SafeInvoke();
                return;
            }
        }

        AdvanceCursor();
    }

    public void BackCursor()
    {
        if (CurrentCursor.Block >= staff.blocks.Count)
        {
            return;
        }

        int newValue = CurrentCursor.TimeDivision - 1;

        if (newValue >= 0)
        {
            SetCursor(CurrentCursor.Block, newValue);
        }
        else
        {
            // At block 0, position 0, the cursor stays put and no event fires.
            if (CurrentCursor.Block > 0)
            {
                var currentBlock = staff.blocks[CurrentCursor.Block - 1];
                int lastPosition = currentBlock.GetMeasureInfoForPosition(currentBlock.GetLastPosition()).lastPosition;
                SetCursor(CurrentCursor.Block - 1, lastPosition);
            }
        }
    }

    public void SetCursor(int block, int timeDivision)
    {
        CurrentCursor = new StaffCursor(block, timeDivision);
        OnCursorChanged.SafeInvoke();
    }

    public void MoveCursorToBlock(int block)
    {
        SetCursor(block, 0);
    }

    public Block CursorBlock
    {
        get
        {
            // Returns null for an out-of-range cursor. AdvanceCursor reads it only after its own
            // range check.
            if (CurrentCursor.Block >= staff.blocks.Count)
            {
                return null;
            }

            return staff.blocks[CurrentCursor.Block];
        }
    }

    /// <summary>
    /// Example: positions 4 matches divisions 0, 4, 8 and so on. A positions value of 0 throws
    /// DivideByZeroException.
    /// </summary>
    public bool CursorEveryPositions(int positions)
    {
        return (CurrentCursor.TimeDivision % positions) == 0;
    }
}
