/*
 * Whenever the staff cursor moves, copies the tempo of the block under the cursor into the
 * GlobalTempo singleton.
 */
using UnityEngine;

public class SetGlobalTempoFromCursorPosition : MonoBehaviour {
    public Staff baseStaff;
    public StaffCursorHandler cursorHandler;

    void Start() {
        cursorHandler.OnCursorChanged += OnCursorChangedHandler;
    }

    void OnCursorChangedHandler() {
        Block currentBlock = baseStaff.blocks[cursorHandler.CurrentCursor.Block];
        TempoHandler.Tempo = currentBlock.Tempo;
    }
     
    /// <summary>
    /// Looked up on every access rather than cached, and written through its ITempoSet view.
    /// </summary>
    ITempoSet TempoHandler {
        get { return Singleton<GlobalTempo>.Instance; }
    }
}
