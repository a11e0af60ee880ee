/*
 * Moves the staff cursor while an arrow key is held, with accelerating repeat. Each jump locks
 * input for the current interval and then shrinks that interval to 80 percent, and releasing
 * either arrow resets it. The intervals run 0.2, 0.16, 0.128 seconds, measured in real time so
 * time scaling has no effect.
 */
using UnityEngine;
using Zenject;

public class MoveStaffCursorWithArrows : MonoBehaviour {
    [Inject]
    void Inject(StaffCursorHandler cursorHandler) {
        this.cursorHandler = cursorHandler;
    }

    float maxTimeBetweenCursorJumps = 200f / 1000f; // seconds
    StaffCursorHandler cursorHandler;
    float timeBetweenCursorJumps;
    float lockCursorUntilTime;

    void Start() {
        ResetTimeBetweenCursorJumps();
    }

    void ResetTimeBetweenCursorJumps() {
        timeBetweenCursorJumps = maxTimeBetweenCursorJumps;
        // Zero lets the next key push move the cursor at once.
        lockCursorUntilTime = 0;
    }

    void Update() {
        ProcessInput();
    }

    void ProcessInput() {
        ProcessKeyPushes();
        ProcessKeyReleases();
    }

    void ProcessKeyPushes() {
        if (Time.realtimeSinceStartup < lockCursorUntilTime)
            return;

        // Holding both arrows moves both ways in the same frame.
        if (Input.GetKey(KeyCode.RightArrow)) {
            cursorHandler.AdvanceCursorUntilLastPosition();
            ReduceTimeBetweenCursorJumps();
        }

        if (Input.GetKey(KeyCode.LeftArrow)) {
            cursorHandler.BackCursor();
            ReduceTimeBetweenCursorJumps();
        }
    }

    void ProcessKeyReleases() {
        if (Input.GetKeyUp(KeyCode.LeftArrow) || Input.GetKeyUp(KeyCode.RightArrow))
            ResetTimeBetweenCursorJumps();
    }

    void ReduceTimeBetweenCursorJumps() {
        lockCursorUntilTime = Time.realtimeSinceStartup + timeBetweenCursorJumps;
        timeBetweenCursorJumps *= 0.8f;
    }
}
