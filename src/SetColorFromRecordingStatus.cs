/*
 * Tints the attached Image through the base-class callbacks: green when idle, yellow when ready,
 * and red while recording is running.
 */
using UnityEngine;
using UnityEngine.UI;

public class SetColorFromRecordingStatus : ReactToRecordingPreparation {
    Image image;

    void Awake() {
        image = GetComponent<Image>();
    }

    protected override void IdleStateIn() {
        image.color = new Color(0f, .9f, 0f);
    }

    protected override void ReadyStateIn() {
        image.color = new Color(.9f, .9f, 0f);
    }

    protected override void RecordingStateIn() {
        image.color = new Color(.9f, 0f, 0f);
    }
}
