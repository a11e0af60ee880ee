// Stand-in for the game engine's Canvas and CanvasGroup (not the engine itself; nothing is drawn).
namespace UnityEngine
{
    public class Canvas : Behaviour
    {
        public Camera worldCamera;
    }

    public class CanvasGroup : Behaviour
    {
        public float alpha = 1;
    }
}
