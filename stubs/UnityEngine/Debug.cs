// Stand-in for the game engine's log (not the engine itself): every line goes to standard output.
using System;

namespace UnityEngine
{
    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        public static void LogWarning(object message) => Console.WriteLine(message);
        public static void LogError(object message) => Console.WriteLine(message);
        public static void LogException(Exception exception) => Console.WriteLine(exception);
        public static void DrawRay(Vector3 start, Vector3 dir, Color color, float duration) { }
    }
}
