/*
 * Shows spritePlaying on the attached Image when the record console enters Playing, and spriteIdle
 * when it returns to None. Other statuses leave the sprite as it is.
 */
using UnityEngine;
using UnityEngine.UI;

public class SetSpriteFromPlayingStatus : MonoBehaviour {
    public PlayAndRecordConsole recordConsole;
    Image image;
    public Sprite spritePlaying;
    public Sprite spriteIdle;

    void Start() {
        // No sprite is assigned before the first status change, so the Image keeps its own sprite
        // until then.
        image = GetComponent<Image>();
        recordConsole.OnStatusChanged += StatusChangedHandler;
    }

    void StatusChangedHandler() {
        if (recordConsole.Status == PlayAndRecordConsole.StateType.Playing)
            PlayingStartHandler();
            
        if (recordConsole.Status == PlayAndRecordConsole.StateType.None)
            PlayingStopHandler();
    }

    void PlayingStartHandler() {
        image.sprite = spritePlaying;
    }

    void PlayingStopHandler() {
        image.sprite = spriteIdle;
    }
}
