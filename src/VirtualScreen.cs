/*
 * Routes UI pointer events through a surface in the 3D scene. A physics ray from the event camera
 * finds a collider, and the hit's texture coordinate becomes a viewport point for screenCamera. A
 * second physics ray from that camera picks the object reported as the UI hit.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class VirtualScreen : GraphicRaycaster
{
    public Camera screenCamera;

    public override void Raycast(PointerEventData eventData, List<RaycastResult> resultAppendList)
    {
        Ray ray = eventCamera.ScreenPointToRay(eventData.position);
        // Nothing is appended when the first ray misses, so the event reaches no object through
        // this raycaster.
        if (Physics.Raycast(ray, out RaycastHit originHit))
        {
            RaycastBeyondTV(originHit, resultAppendList);
        }
    }

    private void RaycastBeyondTV(RaycastHit originHit, List<RaycastResult> resultAppendList)
    {
        // RaycastHit.textureCoord carries real values only for MeshCollider hits.
        Vector3 retrievedPosition = new Vector3(originHit.textureCoord.x, originHit.textureCoord.y);
        Ray ray = screenCamera.ViewportPointToRay(retrievedPosition);
        Debug.DrawRay(ray.origin, ray.direction * 10f, Color.red, 0.2f);

        if (Physics.Raycast(ray, out RaycastHit hit))
        {
            RaycastResult result = new RaycastResult
            {
                gameObject = hit.collider.gameObject,
                module = this,
                distance = hit.distance,
                index = resultAppendList.Count,
                worldPosition = hit.point,
                worldNormal = hit.normal
            };
            resultAppendList.Add(result);
        }
    }
}
