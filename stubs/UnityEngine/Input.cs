// Stand-in for the game engine's keyboard input (not the engine itself): keys are given by the host.
namespace UnityEngine
{
    public enum KeyCode
    {
        /// <summary>
        /// Members number from zero in order here, whereas Unity's KeyCode values follow character
        /// codes (A is 97), so casts to int differ.
        /// </summary>
        None, Backspace, Tab, Return, Escape, Space, Delete,
        Alpha0, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
        A, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        UpArrow, DownArrow, RightArrow, LeftArrow, LeftShift, RightShift, LeftControl, RightControl,
        Comma, Period, Minus, Equals, Plus
    }

    public static class Input
    {
        /// <summary>
        /// An unknown key name gives false here, whereas Unity throws an ArgumentException for it.
        /// </summary>
        public static bool GetKey(string name) => EngineLoop.keysHeld.Contains(Normalize(name));
        public static bool GetKeyDown(string name) => EngineLoop.keysDown.Contains(Normalize(name));
        public static bool GetKeyUp(string name) => EngineLoop.keysUp.Contains(Normalize(name));
        public static bool GetKey(KeyCode key) => GetKey(NameOf(key));
        public static bool GetKeyDown(KeyCode key) => GetKeyDown(NameOf(key));
        public static bool GetKeyUp(KeyCode key) => GetKeyUp(NameOf(key));

        private static string Normalize(string name) => (name ?? string.Empty).ToLowerInvariant();

        public static string NameOf(KeyCode key)
        {
            if (key >= KeyCode.Alpha0 && key <= KeyCode.Alpha9) return ((int)(key - KeyCode.Alpha0)).ToString();
            if (key >= KeyCode.A && key <= KeyCode.Z) return key.ToString().ToLowerInvariant();
            switch (key)
            {
                case KeyCode.UpArrow: return "up";
                case KeyCode.DownArrow: return "down";
                case KeyCode.RightArrow: return "right";
                case KeyCode.LeftArrow: return "left";
                case KeyCode.LeftShift: return "left shift";
                case KeyCode.RightShift: return "right shift";
                case KeyCode.LeftControl: return "left ctrl";
                case KeyCode.RightControl: return "right ctrl";
                case KeyCode.Comma: return ",";
                case KeyCode.Period: return ".";
                case KeyCode.Minus: return "-";
                case KeyCode.Equals: return "=";
                case KeyCode.Plus: return "+";
                default: return key.ToString().ToLowerInvariant();
            }
        }
    }
}
