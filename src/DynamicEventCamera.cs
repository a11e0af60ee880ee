/*
 * While active, points the event camera of each target canvas at a child Camera. When disabled, it
 * hands them back to Camera.main. Start deactivates the object, so it sits inactive until
 * something enables it.
 */
using System.Collections.Generic;
using UnityEngine;

public class DynamicEventCamera : MonoBehaviour
{
    Camera camera;

    public List<Canvas> targets;

    void Start()
    {
        camera = GetComponentInChildren<Camera>();
        gameObject.SetActive(false);
    }

    private void OnEnable()
    {
        targets.ForEach(canvas => canvas.worldCamera = camera);
    }

    private void OnDisable()
    {
        // Looked up once, so every canvas gets the same camera.
        var main = Camera.main;
        targets.ForEach(canvas => canvas.worldCamera = main);
    }
}
