/*
 * Shows one of three assigned sprites for the idle, ready and recording states reported by the
 * base class.
 */
using UnityEngine;
using UnityEngine.UI;

public class SetSpriteFromRecordingStatus : ReactToRecordingPreparation {
    Image image;
    public Sprite SpriteIdle;
    public Sprite SpriteReady;
    public Sprite SpriteRecording;

    /// <summary>
    /// Awake runs before the base Start subscribes to the console, so the Image is set before any
    /// callback can fire.
    /// </summary>
    void Awake() {
        image = GetComponent<Image>();
    }

    protected override void IdleStateIn() {
        image.sprite = SpriteIdle;
    }

    protected override void ReadyStateIn() {
        image.sprite = SpriteReady;
    }

    protected override void RecordingStateIn() {
        image.sprite = SpriteRecording;
    }
}
