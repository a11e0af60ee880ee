/*
 * A tickable that, on each Tick, asks the injected cursor handler to advance one position, unless
 * the cursor already sits at the staff's final position.
 */
using UnityEngine;
using Zenject;

public class AdvanceStaffCursorUntilLastWithTicks : MonoBehaviour, ITickable
{
    private StaffCursorHandler cursorHandler;

    [Inject]
    private void Inject(StaffCursorHandler cursorHandler)
    {
        this.cursorHandler = cursorHandler;
    }

    public void Tick()
    {
        cursorHandler.AdvanceCursorUntilLastPosition();
    }
}
