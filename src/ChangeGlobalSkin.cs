/*
 * Hooks this object's Button so that each click cycles the global skin from empty to "solar" to
 * "espacial" and back to empty. Any other value also resets it to empty.
 */
using UnityEngine;
using UnityEngine.UI;

public class ChangeGlobalSkin : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        Button button = GetComponent<Button>();

        button.onClick.AddListener(CycleSkin);
    }

    void CycleSkin()
    {
        var skinHandler = Singleton<GlobalSkin>.Instance;


        if (skinHandler.Skin == string.Empty)
        {
            skinHandler.Skin = "solar";
        }
        else if (skinHandler.Skin == "solar")
        {
            skinHandler.Skin = "espacial";
        }
        else
        {
            skinHandler.Skin = string.Empty;
        }
    }
}
