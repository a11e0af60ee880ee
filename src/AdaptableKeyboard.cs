/*
 * Zooms and pans a keyboard UI horizontally so that numberOfNotesToShow white keys fill the width
 * the keys had at start. Each frame, SetScale stretches x by numberOfWhiteNotes /
 * numberOfNotesToShow relative to the scale captured in Awake. SetPosition then shifts the
 * anchored position within the extra width that zooming produced, steered by normalizedPosition.
 */
using UnityEngine;

public class AdaptableKeyboard : MonoBehaviour
{
    public int numberOfWhiteNotes = 29;

    public RectTransform firstWhiteNote;
    public RectTransform lastWhiteNote;

    public int firstNoteToShow;
    public int numberOfNotesToShow;

    public float normalizedPosition;

    private RectTransform rect;
    private float initialScale;
    private float initialWidth;

    private void Awake()
    {
        rect = GetComponent<RectTransform>();
        initialScale = rect.localScale.x;

        // Measured before any rescaling, so it is the unzoomed baseline that SetPosition subtracts
        // from the current width.
        initialWidth = GetWorldWidth();
    }

    private void Update()
    {
        SetScale();
        SetPosition();
    }

    private void SetScale()
    {
        rect.localScale = new Vector3(GetScaleForNotes(numberOfNotesToShow), rect.localScale.y, rect.localScale.z);
    }

    private float GetScaleForNotes(int notes)
    {
        // Example: initialScale 1, 29 white notes, 14 to show gives 29 / 14 ≈ 2.07.
        return initialScale * numberOfWhiteNotes / notes;
    }

    private void SetPosition()
    {
        // Width gained by zooming, in the parent's units, split evenly. normalizedPosition 0 shifts
        // right by half of it and 1 shifts left by half.
        float hidedWidth = (GetWorldWidth() - initialWidth) / rect.parent.lossyScale.x;
        float halfHidedWidth = hidedWidth / 2;


        float posX = Mathf.Lerp(halfHidedWidth, -halfHidedWidth, normalizedPosition);

        rect.anchoredPosition = new Vector2(posX, rect.anchoredPosition.y);
    }

    private float GetWorldWidth()
    {
        Vector3[] corners = new Vector3[4];
        firstWhiteNote.GetWorldCorners(corners);
        // GetWorldCorners fills bottom-left, top-left, top-right, bottom-right in order, so [0].x
        // is the left edge of the first key and [2].x the right edge of the last.
        float min = corners[0].x;

        lastWhiteNote.GetWorldCorners(corners);
        float max = corners[2].x;

        return max - min;
    }
}
