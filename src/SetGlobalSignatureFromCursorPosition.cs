/*
 * Whenever the staff cursor moves, copies the signature of the block under the cursor into the
 * GlobalSignature singleton.
 */
using UnityEngine;

public class SetGlobalSignatureFromCursorPosition : MonoBehaviour {
    public Staff baseStaff;
    public StaffCursorHandler cursorHandler;

    void Start() {
        cursorHandler.OnCursorChanged += OnCursorChangedHandler;
    }

    void OnCursorChangedHandler() {
        // CurrentCursor.Block is used directly as an index into baseStaff.blocks, so it must be in
        // range.
        Block currentBlock = baseStaff.blocks[cursorHandler.CurrentCursor.Block];
        SignatureHandler.Signature = currentBlock.Signature;
    }
     
    ISignatureSet SignatureHandler {
        get { return Singleton<GlobalSignature>.Instance; }
    }
}
