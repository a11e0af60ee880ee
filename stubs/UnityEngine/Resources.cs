// Stand-in for the game engine's resources (not the engine itself): files under EngineLoop.ResourcesFolder.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Resources
    {
        private static readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>();

        public static T Load<T>(string path) where T : Object
        {
            string extension = typeof(T) == typeof(AudioClip) ? ".wav" : typeof(T) == typeof(Sprite) ? ".png" : null;
            // Types other than AudioClip and Sprite give null here, whereas Unity loads any asset
            // type from Resources.
            if (extension == null) return null;
            string file = Path.GetFullPath(Path.Combine(EngineLoop.ResourcesFolder, path + extension));
            if (loaded.TryGetValue(file, out Object cached)) return (T)cached;
            if (!File.Exists(file)) return null;
            Object asset = typeof(T) == typeof(AudioClip) ? AudioClip.FromWav(file) : (Object)Sprite.FromPng(file);
            loaded[file] = asset;
            return (T)asset;
        }

        public static Object[] FindObjectsOfTypeAll(Type type) =>
            EngineLoop.AllObjects.SelectMany(o => o.components).Where(type.IsInstanceOfType).Cast<Object>().ToArray();
    }
}
