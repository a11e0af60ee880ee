/*
 * Fades a CanvasGroup according to an element's anchored x, once at Start and again whenever the
 * staff cursor changes. Alpha is 0 right of hideIfXGreaterThan, 1 left of fullShowIfXLessThan, and
 * linear in between.
 */
using UnityEngine;

public class AppearBasedOnElementPosition : MonoBehaviour
{
    public RectTransform element;

    public float hideIfXGreaterThan;
    public float fullShowIfXLessThan = -100;

    private CanvasGroup canvasGroup;

    public StaffCursorHandler cursorGetter;

    private void Start()
    {
        cursorGetter.OnCursorChanged += CursorChangedHandler;
        canvasGroup = GetComponent<CanvasGroup>();

        CursorChangedHandler();
    }

    private void CursorChangedHandler()
    {
        canvasGroup.alpha = CalculateAlpha(element.anchoredPosition.x);
    }

    private float CalculateAlpha(float x)
    {
        if (x > hideIfXGreaterThan)
        {
            return 0;
        }
        else if (x < fullShowIfXLessThan)
        {
            return 1;
        }
        else
        {
            // Example: hide above 0, full below −100, x = −25 gives alpha 0.25.
            float normalized = Mathf.InverseLerp(hideIfXGreaterThan, fullShowIfXLessThan, x);
            return normalized;
        }
    }
}
