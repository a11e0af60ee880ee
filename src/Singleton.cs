using UnityEngine;

/// <summary>
/// The scene's one T: found in the scene, or created on a new GameObject when there is none.
/// Found again once the cached one is destroyed, as after a scene change.
/// </summary>
public static class Singleton<T> where T : MonoBehaviour
{
    private static T instance;

    public static T Instance
    {
        get
        {
            if (instance == null) instance = Object.FindObjectOfType<T>();
            if (instance == null) instance = new GameObject(typeof(T).Name).AddComponent<T>();
            return instance;
        }
    }
}
