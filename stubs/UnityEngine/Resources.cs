// Stand-in for Unity's Resources, its asset types and LayerMask. Assets are read from Resources/
// beside the program: .prefab in the prefab format of the README, .json, .png, .mat.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class TextAsset : Object
    {
        public TextAsset(string text)
        {
            this.text = text;
        }

        public string text { get; private set; }
    }

    /// <summary>
    /// Unlike Unity's Sprite, which carries a texture, rect and pivot, this one holds no image data
    /// at all.
    /// </summary>
    public class Sprite : Object
    {
    }

    /// <summary>
    /// Unlike Unity's Material, this one has no shader or properties.
    /// </summary>
    public class Material : Object
    {
    }

    public static class Resources
    {
        private static readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>();

        public static T Load<T>(string path) where T : Object
        {
            return Load(path, typeof(T)) as T;
        }

        /// <summary>
        /// Each path is read once; a missing path, or an asset of another type, gives null.
        /// </summary>
        internal static Object Load(string path, Type type)
        {
            if (!loaded.TryGetValue(path, out Object asset))
            {
                string file = Path.Combine(AppContext.BaseDirectory, "Resources", path);
                string folder = Path.GetDirectoryName(file);
                string found = Directory.Exists(folder) ? Directory.GetFiles(folder, Path.GetFileName(file) + ".*").FirstOrDefault() : null;
                asset = found == null ? null : Read(found);
                loaded[path] = asset;
            }
            return type.IsInstanceOfType(asset) ? asset : null;
        }

        private static Object Read(string file)
        {
            Object asset;
            switch (Path.GetExtension(file))
            {
                case ".prefab":
                    return PrefabReader.Read(File.ReadAllLines(file));
                case ".json":
                    asset = new TextAsset(File.ReadAllText(file));
                    break;
                case ".png":
                    asset = new Sprite();
                    break;
                case ".mat":
                    asset = new Material();
                    break;
                default:
                    return null;
            }
            asset.name = Path.GetFileNameWithoutExtension(file);
            return asset;
        }

        /// <summary>
        /// Finishes on the next frame.
        /// </summary>
        public static ResourceRequest LoadAsync<T>(string path) where T : Object
        {
            ResourceRequest request = new ResourceRequest();
            PlayerLoop.Later(() =>
            {
                request.asset = Load(path, typeof(T));
                request.progress = 1;
                request.isDone = true;
            });
            return request;
        }
    }

    /// <summary>
    /// One GameObject a line, two spaces of indent a level:
    /// name [tag=T] [layer=L] [pos=x,y] [rot=z] [scale=s] [active=false] [| Component [field=value ...]] ...
    /// </summary>
    internal static class PrefabReader
    {
        private static readonly Dictionary<string, Type> componentTypes = new Dictionary<string, Type>();

        internal static GameObject Read(string[] lines)
        {
            List<GameObject> parents = new List<GameObject>();
            List<Tuple<Component, string, string>> fields = new List<Tuple<Component, string, string>>();
            foreach (string line in lines)
            {
                string text = line.Trim();
                if (text.Length == 0 || text.StartsWith("#"))
                {
                    continue;
                }
                int depth = (line.Length - line.TrimStart(' ').Length) / 2;
                string[][] segments = text.Split('|').Select(s => s.Split(' ', StringSplitOptions.RemoveEmptyEntries)).ToArray();
                GameObject go = new GameObject(segments[0][0], true, segments.Skip(1).Any(s => s[0] == "RectTransform"));
                parents.RemoveRange(depth, parents.Count - depth);
                go.transform.SetParent(depth > 0 ? parents[depth - 1].transform : null, false);
                parents.Add(go);
                foreach (string[] pair in segments[0].Skip(1).Select(a => a.Split('=')))
                {
                    SetAttribute(go, pair[0], pair[1]);
                }
                foreach (string[] segment in segments.Skip(1).Where(s => s[0] != "RectTransform"))
                {
                    Component component = go.AddComponent(FindType(segment[0]));
                    foreach (string[] pair in segment.Skip(1).Select(a => a.Split('=')))
                    {
                        fields.Add(Tuple.Create(component, pair[0], pair[1]));
                    }
                }
            }
            foreach (var field in fields)
            {
                FieldInfo info = field.Item1.GetType().GetField(field.Item2)
                    ?? throw new ArgumentException(field.Item1.GetType().Name + " has no field " + field.Item2);
                info.SetValue(field.Item1, Parse(field.Item3, info.FieldType, parents[0]));
            }
            return parents[0];
        }

        private static void SetAttribute(GameObject go, string key, string value)
        {
            switch (key)
            {
                case "tag":
                    go.tag = value;
                    break;
                case "layer":
                    go.layer = LayerMask.NameToLayer(value);
                    break;
                case "pos":
                    go.transform.localPosition = (Vector3)Parse(value, typeof(Vector3), go);
                    break;
                case "rot":
                    go.transform.localAngle = (float)Parse(value, typeof(float), go);
                    break;
                case "scale":
                    go.transform.localScale = Vector3.one * (float)Parse(value, typeof(float), go);
                    break;
                case "active":
                    go.activeSelfValue = bool.Parse(value);
                    break;
                default:
                    throw new ArgumentException("unknown attribute " + key);
            }
        }

        /// <summary>
        /// An Object-typed value is a path in the same prefab (that object, or its component of the
        /// field's type), else a Resources path.
        /// </summary>
        private static object Parse(string value, Type type, GameObject root)
        {
            if (typeof(Object).IsAssignableFrom(type))
            {
                Transform found = root.transform.Find(value);
                if (found == null)
                {
                    return Resources.Load(value, type);
                }
                return type == typeof(GameObject) ? found.gameObject : (object)found.gameObject.GetComponent(type);
            }
            if (type.IsEnum)
            {
                return Enum.Parse(type, value);
            }
            if (type == typeof(Vector3) || type == typeof(Vector2))
            {
                float[] n = value.Split(',').Select(v => float.Parse(v, CultureInfo.InvariantCulture)).ToArray();
                Vector3 vector = new Vector3(n[0], n[1], n.Length > 2 ? n[2] : 0);
                return type == typeof(Vector2) ? (object)(Vector2)vector : vector;
            }
            return Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
        }

        private static Type FindType(string name)
        {
            if (!componentTypes.TryGetValue(name, out Type type))
            {
                type = new[] { typeof(Component).Assembly, Assembly.Load("Assembly-CSharp") }.SelectMany(a => a.GetTypes())
                    .FirstOrDefault(t => t.Name == name && typeof(Component).IsAssignableFrom(t))
                    ?? throw new ArgumentException("unknown component " + name);
                componentTypes[name] = type;
            }
            return type;
        }
    }

    /// <summary>
    /// A static class here, so unlike Unity's LayerMask struct there is no mask value to hold or
    /// convert; only the name lookup is offered.
    /// </summary>
    public static class LayerMask
    {
        private static string[] layers;

        /// <summary>
        /// The layers listed in ProjectSettings/TagManager.asset beside the program, built-in ones
        /// first; -1 for an unknown name.
        /// </summary>
        public static int NameToLayer(string layerName)
        {
            if (layers == null)
            {
                string[] lines = File.ReadAllLines(Path.Combine(AppContext.BaseDirectory, "ProjectSettings", "TagManager.asset"));
                layers = lines.SkipWhile(l => l.Trim() != "layers:").Skip(1).TakeWhile(l => l.TrimStart().StartsWith("-"))
                    .Select(l => l.Trim().Substring(1).Trim()).ToArray();
            }
            return Array.IndexOf(layers, layerName);
        }
    }
}
