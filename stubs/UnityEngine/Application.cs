// Stand-in for the game engine's Application (not the engine itself): the platform is set by the host.
using System.IO;

namespace UnityEngine
{
    public static class Application
    {
        public static bool isMobilePlatform { get; set; }

        public static string persistentDataPath
        {
            get
            {
                string path = Path.Combine(Path.GetTempPath(), "piano-persistent-data");
                Directory.CreateDirectory(path);
                return path;
            }
        }
    }
}
