using UnityEngine;
using Zenject;

/// <summary>
/// Shows its GameObject only while the staff is empty or the cursor is at the staff's last position.
/// </summary>
public class HideWhenCursorIsntInLastPosition : MonoBehaviour
{
    private Staff staff;
    private StaffCursorHandler cursorHandler;

    [Inject]
    public void Inject(Staff staff, StaffCursorHandler cursorHandler)
    {
        this.staff = staff;
        this.cursorHandler = cursorHandler;
        cursorHandler.OnCursorChanged += CursorChangedHandler;
    }

    private void CursorChangedHandler()
    {
        // Still subscribed while hidden or disabled; only an enabled component follows the cursor.
        if (enabled)
            UpdateVisibility();
    }

    public void UpdateVisibility()
    {
        gameObject.SetActive(IsCursorInLastPosition());
    }

    private bool IsCursorInLastPosition()
    {
        if (staff.blocks.Count == 0)
            return true;

        // The same end AdvanceCursorUntilLastPosition stops at.
        Block lastBlock = staff.blocks[staff.blocks.Count - 1];
        StaffCursor cursor = cursorHandler.CurrentCursor;
        return cursor.Block == staff.blocks.Count - 1
            && cursor.TimeDivision >= lastBlock.GetMeasureInfoForPosition(lastBlock.GetLastPosition()).lastPosition;
    }
}
