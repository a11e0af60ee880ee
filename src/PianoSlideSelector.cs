/*
 * Drives an AdaptableKeyboard from a whole-number slider over the white notes. Every frame it sets
 * how many notes are visible and sizes the handle to that share. It clamps the slider so a full
 * window fits, and sends the window start as a 0 to 1 position.
 */
using UnityEngine;
using UnityEngine.UI;

public class PianoSlideSelector : MonoBehaviour
{
    private Slider slider;
    public int notesToShow;
    public RectTransform handle;
    public AdaptableKeyboard target;
    public int numberOfWhiteNotes = 29;

	void Start ()
    {
        slider = GetComponent<Slider>();
        slider.minValue = 1;
        slider.maxValue = numberOfWhiteNotes;
        slider.wholeNumbers = true;
    }

    private void Update()
    {
        target.numberOfNotesToShow = notesToShow;
        UpdateHandleSize();
        ClampSlider();
        target.normalizedPosition = GetNormalizedPosition();
    }

    private void UpdateHandleSize()
    {
        // The handle width is notesToShow over the total. With 8 of 29 notes, the x scale is about
        // 0.276.
        handle.localScale = new Vector3(GetScaleForNotes(notesToShow), handle.localScale.y, handle.localScale.z);
    }

    private float GetScaleForNotes(int notes)
    {
        return (float)notes / numberOfWhiteNotes;
    }

    private void ClampSlider()
    {
        // The window must end on or before the last note. With 8 notes shown the highest start is
        // 22, so a value of 25 clamps to 22.
        slider.value = Mathf.Clamp(slider.value, slider.minValue, slider.maxValue - notesToShow + 1);
    }

    private float GetNormalizedPosition()
    {
        // A start of 11 with 8 notes shown gives (11 − 1) / 21 ≈ 0.476. When all 29 are shown,
        // both bounds are 1 and Unity's InverseLerp returns 0.
        return Mathf.InverseLerp(slider.minValue, slider.maxValue - notesToShow + 1, slider.value);
    }
}
