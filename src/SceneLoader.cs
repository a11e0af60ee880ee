/*
 * Scene helpers for UI hooks: load a scene by name, clear the saved tutorial key, or load the
 * Mobile or Main scene depending on platform.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class SceneLoader : MonoBehaviour {
    public void Load(string name) {
        SceneManager.LoadScene(name);
    }

    public void ResetTutorial() {
        PlayerPrefs.DeleteKey(Tutorial.playerPrefsKey);
    }

    public void Play() {
        if (Application.isMobilePlatform)
            SceneManager.LoadScene("Mobile");
        else
            SceneManager.LoadScene("Main");
    }
}
