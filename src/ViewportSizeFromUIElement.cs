/*
 * Fits this camera's viewport to the screen area of a UI element, as seen through the main camera.
 * Start computes the rect once, and the first LateUpdate computes it again before the component
 * disables itself.
 */
using UnityEngine;

public class ViewportSizeFromUIElement : MonoBehaviour
{
    private Camera camera;
    private Camera mainCamera;
    public RectTransform UIElement;

    private void Start()
    {
        camera = GetComponent<Camera>();
        mainCamera = Camera.main;
        UpdateViewportSize();
    }

    private void LateUpdate()
    {
        UpdateViewportSize();
        // Disabling after one pass limits recalculation to a single late frame.
        this.enabled = false;
    }

    private void UpdateViewportSize()
    {
        Rect viewportSizeInPixels = GetUIElementWorldRect();
        camera.rect = GetNormalizedScreenRect(viewportSizeInPixels);
    }

    private Rect GetUIElementWorldRect()
    {
        // The element's anchored position and anchored position plus sizeDelta are projected as
        // points; their difference gives the width and height in pixels.
        Vector3 uiElementPositionOnScreen = mainCamera.WorldToScreenPoint(UIElement.anchoredPosition);
        Vector3 uiElementSizeOnScreen = mainCamera.WorldToScreenPoint(UIElement.sizeDelta + UIElement.anchoredPosition);
        return new Rect(uiElementPositionOnScreen, uiElementSizeOnScreen - uiElementPositionOnScreen);
    }

    private Rect GetNormalizedScreenRect(Rect rect)
    {
        // Converts pixels to the 0–1 viewport range, for example x = 192 on a 1920-pixel screen
        // gives 0.1.
        rect.x /= Screen.width;
        rect.width /= Screen.width;
        rect.y /= Screen.height;
        rect.height /= Screen.height;
        return rect;
    }
}
