/*
 * Turns record-console status changes into three states for subclasses: Recording enables this
 * component and calls ReadyStateIn, and None disables it and calls IdleStateIn. Other statuses are
 * ignored.
 */
using UnityEngine;
public abstract class ReactToRecordingPreparation : MonoBehaviour {
    public IndieMetronome metronome;
    public PlayAndRecordConsole recordConsole;
    void Start() {
        recordConsole.OnStatusChanged += StatusChangedHandler;
        // Disabled until the console reports Recording, so Update polls the metronome only during a
        // recording session.
        this.enabled = false;
    }
    void StatusChangedHandler() {
        if (recordConsole.Status == PlayAndRecordConsole.StateType.Recording)
            RecordingStartHandler();
        if (recordConsole.Status == PlayAndRecordConsole.StateType.None)
            RecordingStopHandler();
    }
    void RecordingStartHandler() {
        this.enabled = true;
        ReadyStateIn();
    }
    void RecordingStopHandler() {
        this.enabled = false;
        IdleStateIn();
    }
    /// <summary>
    /// While enabled, this runs every frame. RecordingStateIn is called on each frame the metronome
    /// is disabled, so it can be called many times in a row.
    /// </summary>
    void Update() {
        if (!metronome.enabled)
        RecordingStateIn();
    }
    protected abstract void ReadyStateIn();
    protected abstract void IdleStateIn();
    protected abstract void RecordingStateIn();
}
