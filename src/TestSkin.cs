/*
 * Swaps an Image's sprite to match the GlobalSkin singleton's current skin, and reapplies it on
 * each OnSkinChanged event. A null or empty skin restores the sprite the Image had at Start.
 */
using UnityEngine;
using UnityEngine.UI;
public class TestSkin : MonoBehaviour
{

    private ISkinGet skinHandler;
    private Image image;
    private Sprite defaultSprite;

    private void Start()
    {
        image = GetComponent<Image>();
        defaultSprite = image.sprite;
        skinHandler = Singleton<GlobalSkin>.Instance;
        skinHandler.OnSkinChanged += UpdateSkin;
        UpdateSkin();
    }
    private void OnDestroy()
    {
        // Guards the case where the object is destroyed before Start has run.
        if (skinHandler != null)
            skinHandler.OnSkinChanged -= UpdateSkin;
    }
    private void UpdateSkin()
    {
        if (skinHandler.Skin == string.Empty || skinHandler.Skin == null)
        {
            SetDefaultSkin();
        }
        else
        {
            SetSkin(skinHandler.Skin);
        }
    }
    private void SetDefaultSkin()
    {
        image.sprite = defaultSprite;
    }
    private void SetSkin(string skin)
    {
        // Builds the path from the default sprite's name inside the skin folder; for example, skin
        // "dark" and sprite "button" give skins/dark/button. A missing sprite is logged and still
        // assigned as null.
        string path = "skins/" + skin + "/" + defaultSprite.name;
        Sprite sprite = Resources.Load<Sprite>(path);
        if (sprite == null)
            Debug.Log("Missing skin sprite: " + path);
        image.sprite = sprite;
    }
}
