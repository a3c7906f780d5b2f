// Stands in for UnityEngine.Resources and TextAsset: the prefab table, class templates, data files, blank art.
using System;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public class TextAsset : Object
    {
        readonly byte[] data;
        internal TextAsset(byte[] data) { this.data = data; }
        public string text => System.Text.Encoding.UTF8.GetString(data).TrimStart('\uFEFF');
    }

    public static class Resources
    {
        public static T Load<T>(string path) where T : Object => Load(path, typeof(T)) as T;

        static Object Load(string path, Type type)
        {
            var key = type.FullName + ":" + path;
            if (Host.loaded.TryGetValue(key, out var hit)) return hit;
            return Host.loaded[key] = Find(path, type);
        }

        static Object Find(string path, Type type)
        {
            var last = path.Split('/').Last();
            var go = Host.Template(path);
            var game = typeof(Component).Assembly;
            // When no registered prefab matches, a component class whose name is the last path
            // segment is spawned as the asset; Unity only loads assets found under the path.
            var cls = go != null ? null : AppDomain.CurrentDomain.GetAssemblies()
                .Where(a => a == game || a.GetReferencedAssemblies().Any(r => r.FullName == game.FullName))
                .OrderBy(a => a != game).SelectMany(a => a.GetTypes())
                .FirstOrDefault(t => t.Name == last && typeof(Component).IsAssignableFrom(t) && !t.IsAbstract && (type.IsAssignableFrom(t) || type == typeof(GameObject)));
            if (cls != null)
            {
                Host.assetDepth++;
                try { go = Host.templates[path] = Host.Spawn(cls, last, null).gameObject; } finally { Host.assetDepth--; }
                go.resPath = path;
            }
            if (go != null) return type.IsAssignableFrom(typeof(GameObject)) ? go : go.GetComponent(type);
            if (type.IsAssignableFrom(typeof(TextAsset)))
                foreach (var ext in new[] { ".json", ".txt", ".bytes" })
                {
                    var file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ext);
                    if (File.Exists(file)) return new TextAsset(File.ReadAllBytes(file)) { name = last };
                }
            // For a path with no asset, this gives a new empty GameObject, and the next branch a
            // blank object of the type; Unity returns null.
            if (type == typeof(GameObject))
            {
                Host.assetDepth++;
                try { return new GameObject(last); } finally { Host.assetDepth--; }
            }
            if (!typeof(Component).IsAssignableFrom(type) && type != typeof(Object) && type != typeof(TextAsset) && !type.IsAbstract)
            {
                var art = (Object)Activator.CreateInstance(type, true);
                art.name = last;
                return art;
            }
            return null;
        }
    }
}
