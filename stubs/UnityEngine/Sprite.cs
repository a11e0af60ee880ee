// Stand-in for the game engine's Sprite (not the engine itself): a named image of a pixel size.
using System.IO;

namespace UnityEngine
{
    public sealed class Sprite : Object
    {
        public Rect rect { get; private set; }

        public static Sprite Create(string name, int width, int height) => new Sprite { name = name, rect = new Rect(0, 0, width, height) };

        internal static Sprite FromPng(string file)
        {
            var info = SixLabors.ImageSharp.Image.Identify(file);
            return Create(Path.GetFileNameWithoutExtension(file), info.Width, info.Height);
        }
    }
}
