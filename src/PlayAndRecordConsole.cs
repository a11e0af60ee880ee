/*
 * Switches the scene between recording, playing and idle. Starting one mode stops the other, hides
 * the listed objects, disables the editing components and moves the cursor to a measure boundary.
 * Stopping restores them. Recording first runs a count-in on indieMetronome, and only after it
 * ends does the coroutine enable the recorders, the recording pulse generator and, optionally, the
 * metronome. Every change of Status raises OnStatusChanged, and a blocked cursor stops playback.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System;
using UnityEngine;

public class PlayAndRecordConsole : MonoBehaviour {
    public enum StateType {
        Recording,
        Playing,
        None,
    }

    public Staff baseStaff;

    public StaffCursorHandler cursorHandler;

    public List<Staff_Recorder> staffRecorders;

    public PulseGenerator recordingPulseGenerator;

    public List<StaffPlayer> staffPlayers;

    public PulseGenerator playingPulseGenerator;

    public Metronome recordingMetronome;

    public IndieMetronome indieMetronome;

    public List<MonoBehaviour> componentsToDisableOnRecordOrPlay;

    public List<GameObject> hideWhenRecording;

    public List<GameObject> hideWhenPlaying;

    public bool PlayMetronomeOnRecording;

    private StateType _status = StateType.None;
    public StateType Status {
        get { return _status; }
        set {
            // The event fires on every assignment, even when the value is unchanged.
            _status = value;
            OnStatusChanged.SafeInvoke();
        }
    }

    public event Action OnStatusChanged;

    void Start() {
        cursorHandler.OnCursorChangeBlocked += CursorChangeBlockedHandler;
        // Inspector contents of staffRecorders and staffPlayers are replaced by the recorders and
        // players found in the scene, while the components list is extended with those found.
        staffRecorders = GetRecordersWithBaseLast();
        staffPlayers = FindObjectsOfType<StaffPlayer>().ToList();

        componentsToDisableOnRecordOrPlay.AddRange(FindObjectsOfType<AddNotesOnEmptySpaces>());
        componentsToDisableOnRecordOrPlay.AddRange(FindObjectsOfType<HideWhenCursorIsntInLastPosition>());
    }

    List<Staff_Recorder> GetRecordersWithBaseLast() {
        var recorders = new List<Staff_Recorder>();
        var recs = FindObjectsOfType<Staff_Recorder>();
        // Recorders for baseStaff go last, so each loop over staffRecorders reaches them after the
        // others.
        recorders.AddRange(recs.Where(rec => !rec.IsRecordingStaff(baseStaff)));
        recorders.AddRange(recs.Where(rec => rec.IsRecordingStaff(baseStaff)));
        return recorders;
    }

    public void StartRecording() {
        StopPlaying();

        foreach (Staff_Recorder rec in staffRecorders) {
            if (rec.ShouldAddBlock())
                rec.AddBlockWithCurrentParameters();
        }

        hideWhenRecording.ForEach(go => go.SetActive(false));
        ResetCursorToMeasure(true);

        componentsToDisableOnRecordOrPlay.ForEach(component => component.enabled = false);

        // Recorders stay disabled until the count-in coroutine finishes.
        StartCoroutine(RecordingReadySetGo());

        Status = StateType.Recording;
    }

    IEnumerator RecordingReadySetGo() {
        indieMetronome.Play(cursorHandler.CurrentCursor.Block);
        // Waits, checking every frame, until the count-in metronome has disabled itself.
        yield return new WaitUntil(() => indieMetronome.enabled == false);
        staffRecorders.ForEach(recorder => recorder.enabled = true);
        recordingPulseGenerator.enabled = true;
        recordingMetronome.enabled = PlayMetronomeOnRecording;
    }

    public void StopRecording() {
        if (Status != StateType.Recording)
            return;

        hideWhenRecording.ForEach(go => go.SetActive(true));
        foreach (Staff_Recorder rec in staffRecorders) {
            // A recorder stopped during the count-in was never enabled, so setting enabled to
            // false would not run its OnDisable and it is called directly.
            if (rec.enabled)
                rec.enabled = false;
            else
                rec.OnDisable(); // sucks but I need to wait a frame before calling in some cases
        }
        recordingPulseGenerator.enabled = false;
        recordingMetronome.enabled = false;
        componentsToDisableOnRecordOrPlay.ForEach(component => component.enabled = true);

        indieMetronome.Stop();
        // Cancels a pending count-in so it cannot enable the recorders after recording stopped.
        StopAllCoroutines();
        Status = StateType.None;
    }

    public void StartPlaying() {
        // With no blocks there is nothing to play, and the state stays unchanged.
        if (baseStaff.blocks.Count == 0)
            return;

        StopRecording();

        hideWhenPlaying.ForEach(go => go.SetActive(false));
        staffPlayers.ForEach(player => player.enabled = true);
        playingPulseGenerator.enabled = true;
        // Playback always starts at the first position of the cursor's measure.
        ResetCursorToMeasure(false);

        componentsToDisableOnRecordOrPlay.ForEach(component => component.enabled = false);

        Status = StateType.Playing;
    }

    public void StopPlaying() {
        if (Status != StateType.Playing)
            return;

        hideWhenPlaying.ForEach(go => go.SetActive(true));
        staffPlayers.ForEach(player => player.enabled = false);
        playingPulseGenerator.enabled = false;

        componentsToDisableOnRecordOrPlay.ForEach(component => component.enabled = true);

        Status = StateType.None;
    }

    void CursorChangeBlockedHandler() {
        if (Status == StateType.Playing)
            StopPlaying();
    }

    /// <summary>
    /// With 16 positions per measure and advanceIfLastPosition set, a cursor at 31 advances past
    /// the measure; otherwise it returns to the first position of its measure, so 20 goes to 16.
    /// baseStaff must have the cursor's block.
    /// </summary>
    void ResetCursorToMeasure(bool advanceIfLastPosition) {
        var blocks = baseStaff.blocks;
        var block = blocks[cursorHandler.CurrentCursor.Block];
        var measureInfo = block.GetMeasureInfoForPosition(cursorHandler.CurrentCursor.TimeDivision);
        if (advanceIfLastPosition && cursorHandler.CurrentCursor.TimeDivision == measureInfo.lastPosition)
            cursorHandler.AdvanceCursor();
        else
            cursorHandler.SetCursor(cursorHandler.CurrentCursor.Block, measureInfo.firstPosition);
    }
}
