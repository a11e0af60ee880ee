/*
 * Each Tick advances the shared StaffCursorHandler's cursor by one step.
 */
using UnityEngine;
using Zenject;

public class AdvanceStaffCursorWithTicks : MonoBehaviour, ITickable
{
    StaffCursorHandler cursorHandler;

    [Inject]
    void Inject(StaffCursorHandler cursorHandler)
    {
        this.cursorHandler = cursorHandler;
    }

    public void Tick()
    {
        cursorHandler.AdvanceCursor();
    }
}
