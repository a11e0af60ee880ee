/*
 * Wraps this object's Image so that its sprite can be swapped and resized to the sprite's native
 * size.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayableNoteGraphic : MonoBehaviour
{
    public PlayableNoteGraphicType graphicType;
    private Image image;
	void Awake ()
    {
        image = GetComponent<Image>();
        // Turning off raycasts lets clicks pass through the graphic to the key beneath it.
        image.raycastTarget = false;
	}

    public void SetGraphic(Sprite newGraphic)
    {
        image.sprite = newGraphic;
        image.SetNativeSize();
    }
}
