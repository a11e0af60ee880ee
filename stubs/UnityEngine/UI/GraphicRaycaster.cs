// Stand-in for the game engine's GraphicRaycaster (not the engine itself; graphics are not hit-tested).
using System.Collections.Generic;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class GraphicRaycaster : BaseRaycaster
    {
        /// <summary>The Canvas's worldCamera, or Camera.main when it has none.</summary>
        public override Camera eventCamera
        {
            get
            {
                Canvas canvas = GetComponent<Canvas>();
                return canvas != null && canvas.worldCamera != null ? canvas.worldCamera : Camera.main;
            }
        }

        public override void Raycast(PointerEventData eventData, List<RaycastResult> resultAppendList)
        {
        }
    }
}
