/*
 * When the global skin changes, swaps the sprite on every Image for its skin variant, and restores
 * the originals when the skin is cleared. The first sprite of each skinned Image is kept in
 * defaultSprites. Later lookups use that kept sprite's name, so switching directly between skins
 * still finds assets by the default names.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Linq;
using System.Collections.Generic;

public class SetSkinForEverything : MonoBehaviour {
    ISkinGet skinHandler;
    Dictionary<Image, Sprite> defaultSprites = new Dictionary<Image, Sprite>();
    
    void Start() {
        skinHandler = Singleton<GlobalSkin>.Instance;
        skinHandler.OnSkinChanged += UpdateSkin;
        UpdateSkin();
    }

    void OnDestroy() {
        // skinHandler is set only in Start, so it is null if the object is destroyed before Start
        // ran.
        if (skinHandler != null)
            skinHandler.OnSkinChanged -= UpdateSkin;
    }

    void UpdateSkin() {
        if (skinHandler.Skin == string.Empty || skinHandler.Skin == null)
            SetDefaultSkin();
        else
            SetSkin(skinHandler.Skin);
    }

    void SetDefaultSkin() {
        // Only Images that were skinned earlier are restored; all others keep whatever sprite they
        // have.
        foreach (Image image in defaultSprites.Keys)
            image.sprite = defaultSprites[image];
    }

    void SetSkin(string skin) {
        // FindObjectsOfTypeAll also returns inactive objects, so hidden UI is reskinned too.
        IEnumerable<Image> allImages = Resources.FindObjectsOfTypeAll(typeof(Image)).Cast<Image>();

        foreach (Image image in allImages)
            SetSkinForImage(skin, image);
    }

    void SetSkinForImage(string skin, Image image) {
        if (image.sprite == null) return;
        
        Sprite skinSprite = GetSkinSpriteForImage(skin, image);
        // An Image with no matching skin asset is left unchanged and is not recorded in
        // defaultSprites.
        if (skinSprite == null) return;
        
        StoreDefaultSpriteIfRequired(image);
            
        image.sprite = skinSprite;
    }

    Sprite GetSkinSpriteForImage(string skin, Image image) {
        // For skin "dark" and default sprite "key", this loads the Resources asset
        // "skins/dark/key".
        string assetName =  "skins/" + skin + "/" + GetSpriteNameForImage(image);

        return Resources.Load<Sprite>(assetName);
    }

    string GetSpriteNameForImage(Image image) {
        if (defaultSprites.ContainsKey(image))
            return defaultSprites[image].name;

        return image.sprite.name;
    }

    void StoreDefaultSpriteIfRequired(Image image) {
        if (defaultSprites.ContainsKey(image)) return;
            
        defaultSprites[image] = image.sprite;
    }
}
