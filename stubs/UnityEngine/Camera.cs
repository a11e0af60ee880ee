// Stand-in for the game engine's Camera and Screen (not the engine itself; nothing is rendered).
namespace UnityEngine
{
    /// <summary>The screen is a fixed 1920x1080 pixels.</summary>
    public static class Screen
    {
        public static int width => 1920;
        public static int height => 1080;
    }

    /// <summary>
    /// An orthographic camera looking along its transform's forward. It shows 2 * orthographicSize
    /// world units of height, and as much width as its pixel rect's aspect allows, centred on its
    /// position; rect is the part of the screen it draws to, in 0..1 units.
    /// </summary>
    public class Camera : Behaviour
    {
        public Rect rect = new Rect(0, 0, 1, 1);
        public float orthographicSize = 5;

        /// <summary>The first active and enabled camera tagged MainCamera, or null.</summary>
        public static Camera main
        {
            get
            {
                foreach (Camera camera in FindObjectsOfType<Camera>())
                {
                    if (camera.isActiveAndEnabled && camera.gameObject.tag == "MainCamera")
                    {
                        return camera;
                    }
                }
                return null;
            }
        }

        private float ViewHeight => 2 * orthographicSize;
        private float ViewWidth => ViewHeight * (rect.width * Screen.width) / (rect.height * Screen.height);
        private Vector3 Right => transform.rotation * Vector3.right;
        private Vector3 Up => transform.rotation * Vector3.up;
        private Vector3 Forward => transform.rotation * Vector3.forward;

        public Ray ViewportPointToRay(Vector3 position)
        {
            Vector3 origin = transform.position
                + Right * ((position.x - 0.5f) * ViewWidth)
                + Up * ((position.y - 0.5f) * ViewHeight);
            return new Ray(origin, Forward);
        }

        public Ray ScreenPointToRay(Vector3 position)
        {
            return ViewportPointToRay(ScreenToViewportPoint(position));
        }

        /// <summary>Screen pixels; z is the distance in front of the camera.</summary>
        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 offset = position - transform.position;
            float viewportX = Vector3.Dot(offset, Right) / ViewWidth + 0.5f;
            float viewportY = Vector3.Dot(offset, Up) / ViewHeight + 0.5f;
            return new Vector3(
                (rect.x + viewportX * rect.width) * Screen.width,
                (rect.y + viewportY * rect.height) * Screen.height,
                Vector3.Dot(offset, Forward));
        }

        private Vector3 ScreenToViewportPoint(Vector3 position)
        {
            return new Vector3(
                (position.x / Screen.width - rect.x) / rect.width,
                (position.y / Screen.height - rect.y) / rect.height,
                position.z);
        }
    }
}
