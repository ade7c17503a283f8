// Stand-in of the Unity engine (not Unity): Resources over the files of src/Resources, the prefab table, blank art.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text;

namespace UnityEngine
{
    public class TextAsset : Object
    {
        readonly byte[] data;
        public TextAsset() : this(string.Empty) { }
        public TextAsset(string text) { data = Encoding.UTF8.GetBytes(text); }
        internal TextAsset(byte[] data) { this.data = data; }
        public string text { get { return Encoding.UTF8.GetString(data).TrimStart('\uFEFF'); } }
        public byte[] bytes { get { return data; } }
    }

    public class ResourceRequest : AsyncOperation { public Object asset { get; internal set; } }

    public static class Resources
    {
        /// <summary>The folder that holds the game's Resources (src/Resources, copied beside the build).</summary>
        public static string root
        {
            get { return rootValue; }
            set { rootValue = value; cache.Clear(); prefabTable = null; }
        }
        static string rootValue = Path.Combine(AppContext.BaseDirectory, "Resources");
        /// <summary>The prefab table: one line a prefab path, "path: Script Script field[length] field=RowScript+RowScript"; %20 in a token is a space.</summary>
        public const string PrefabTableName = "PrefabTable.txt";
        static readonly string[] textExtensions = { ".txt", ".json", ".csv", ".bytes", ".xml", ".tsv" };
        static readonly Dictionary<string, Object> cache = new Dictionary<string, Object>();
        static Dictionary<string, string[]> prefabTable;

        static Dictionary<string, string[]> Table()
        {
            if (prefabTable != null) return prefabTable;
            prefabTable = PrefabFactory.ReadTable(Path.Combine(root, PrefabTableName));
            return prefabTable;
        }

        public static Object Load(string path) { return Load(path, typeof(Object)); }
        public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }
        public static Object Load(string path, Type type)
        {
            string key = type.Name + ":" + path;
            Object o;
            if (cache.TryGetValue(key, out o) && o) return o;
            o = Find(path, type);
            if (o != null) cache[key] = o;
            return o;
        }

        public static ResourceRequest LoadAsync(string path) { return LoadAsync(path, typeof(Object)); }
        public static ResourceRequest LoadAsync<T>(string path) where T : Object { return LoadAsync(path, typeof(T)); }
        public static ResourceRequest LoadAsync(string path, Type type)
        {
            // The request is already finished when it is returned, with its asset loaded and
            // Complete called, unlike Unity, where a ResourceRequest finishes in a later frame and
            // its asset is ready only then.
            ResourceRequest r = new ResourceRequest { asset = Load(path, type) };
            r.Complete();
            return r;
        }

        static Object Find(string path, Type type)
        {
            string[] spec;
            if ((type == typeof(Object) || type == typeof(GameObject)) && Table().TryGetValue(path, out spec))
                return PrefabFactory.Build(LastName(path), spec, true);
            // A GameObject load that the prefab table does not name gives null even when a file of
            // that name exists under the root.
            if (type == typeof(GameObject)) return null;
            string file = FindFile(path);
            if (file != null && Array.IndexOf(textExtensions, Path.GetExtension(file).ToLowerInvariant()) >= 0
                && (type == typeof(Object) || type == typeof(TextAsset)))
                return new TextAsset(File.ReadAllBytes(file)) { name = LastName(path) };
            if (type == typeof(TextAsset)) return null;
            if (type == typeof(Object) || type == typeof(U2D.SpriteAtlas))
            {
                string dir = Path.Combine(root, path);
                if (Directory.Exists(dir)) return new U2D.SpriteAtlas(LastName(path), Directory.GetFiles(dir));
                // A missing folder still gives an empty atlas named after the path, where Unity's
                // Load gives null for a path with nothing under it.
                if (type == typeof(U2D.SpriteAtlas)) return new U2D.SpriteAtlas(LastName(path), new string[0]);
                return file == null ? null : Placeholder(typeof(Sprite), LastName(path));
            }
            if (typeof(Component).IsAssignableFrom(type))
            {
                GameObject go = Load(path, typeof(GameObject)) as GameObject;
                return go == null ? null : go.GetComponent(type);
            }
            // Any other type, such as AudioClip, Texture2D or Material, gives a blank asset named
            // after the path even when no file or folder exists. Unity's Load gives null there, so
            // a check for a missing asset never fires in this stub.
            return Placeholder(type, LastName(path));
        }

        static string FindFile(string path)
        {
            string dir = Path.GetDirectoryName(Path.Combine(root, path));
            if (!Directory.Exists(dir)) return null;
            string stem = Path.GetFileName(path);
            foreach (string f in Directory.GetFiles(dir))
                if (Path.GetFileNameWithoutExtension(f) == stem) return f;
            return null;
        }

        internal static string LastName(string path) { int i = path.LastIndexOf('/'); return i < 0 ? path : path.Substring(i + 1); }

        /// <summary>A blank asset of an art type (Sprite, AudioClip, Texture2D, Material, …): the art is missing.</summary>
        internal static Object Placeholder(Type type, string name)
        {
            if (type.IsAbstract || type == typeof(Object)) type = typeof(Sprite);
            Object o = (Object)Activator.CreateInstance(type, true);
            o.name = name;
            return o;
        }

        public static T[] LoadAll<T>(string path) where T : Object
        {
            List<T> l = new List<T>();
            foreach (Object o in LoadAll(path, typeof(T))) l.Add((T)o);
            return l.ToArray();
        }
        public static Object[] LoadAll(string path) { return LoadAll(path, typeof(Object)); }
        public static Object[] LoadAll(string path, Type type)
        {
            List<Object> l = new List<Object>();
            if (type == typeof(GameObject))
            {
                foreach (string p in Table().Keys) if (p.StartsWith(path + "/")) l.Add(Load(p, type));
                return l.ToArray();
            }
            string dir = Path.Combine(root, path);
            if (!Directory.Exists(dir)) return l.ToArray();
            List<string> files = new List<string>(Directory.GetFiles(dir));
            files.Sort(StringComparer.Ordinal);
            foreach (string f in files)
            {
                Object o = Load(path + "/" + Path.GetFileNameWithoutExtension(f), type);
                if (o != null) l.Add(o);
            }
            return l.ToArray();
        }

        /// <summary>
        /// The body is empty, so the asset stays in the cache and a later Load returns the same
        /// object, unlike Unity, which unloads the asset from memory.
        /// </summary>
        public static void UnloadAsset(Object o) { }
        /// <summary>
        /// Nothing is unloaded and the operation is already complete when returned, unlike Unity,
        /// where the operation finishes over later frames.
        /// </summary>
        public static AsyncOperation UnloadUnusedAssets() { AsyncOperation op = new AsyncOperation(); op.Complete(); return op; }
    }

    /// <summary>Builds prefabs and scene objects as deserialising a blank prefab does.</summary>
    public static class PrefabFactory
    {
        static readonly Dictionary<string, Type> types = new Dictionary<string, Type>();

        public static Dictionary<string, string[]> ReadTable(string file)
        {
            Dictionary<string, string[]> t = new Dictionary<string, string[]>();
            if (!File.Exists(file)) return t;
            foreach (string raw in File.ReadAllLines(file))
            {
                string line = raw.Trim();
                int colon = line.IndexOf(':');
                if (line.Length == 0 || line.StartsWith("#") || colon < 0) continue;
                t[line.Substring(0, colon).Trim()] = Array.ConvertAll(line.Substring(colon + 1).Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries), x => x.Replace("%20", " "));
            }
            return t;
        }

        public static Type FindType(string name)
        {
            Type t;
            if (types.TryGetValue(name, out t)) return t;
            foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
            {
                t = a.GetType(name) ?? a.GetType("UnityEngine." + name) ?? a.GetType("UnityEngine.UI." + name);
                if (t != null) break;
            }
            // A type of an assembly not loaded yet (a library only the game references): looked up in the references.
            if (t == null)
                foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
                    foreach (AssemblyName r in a.GetReferencedAssemblies())
                        t = t ?? Assembly.Load(r).GetType(name);
            if (t == null) throw new ArgumentException("prefab table: no type " + name);
            types[name] = t;
            return t;
        }

        /// <summary>
        /// A GameObject with the scripts of a table line; asset true keeps it out of the scene (a prefab).
        /// Tokens: Script (on the root), child/path/Script (a named child carrying a script; field[i] names an array's element),
        /// field[n] (an array's length), field=Script+child/Script (a GameObject field holding a row
        /// prefab), field!+Script (the field's child starts inactive and carries more scripts),
        /// -field (the field stays unset), child/path.member=value (a value the prefab sets on a child's component; for
        /// an object or a component, value is a path under the root). outer: the object whose field holds this row prefab.
        /// </summary>
        public static GameObject Build(string name, string[] spec, bool asset, Transform outer = null)
        {
            Spec s = new Spec { outer = outer };
            GameObject go = new GameObject(name, true);
            List<GameObject> named = new List<GameObject>();
            foreach (string token in spec)
            {
                int eq = token.IndexOf('='), br = token.IndexOf('['), sl = token.IndexOf('/');
                if (token.StartsWith("-")) s.unset.Add(token.Substring(1));
                else if (eq > 0 && token.LastIndexOf('.', eq) >= 0) s.values.Add(token);
                else if (eq > 0) s.rows[token.Substring(0, eq)] = token.Substring(eq + 1).Split('+');
                else if (br > 0 && sl < 0) s.lengths[token.Substring(0, br)] = int.Parse(token.Substring(br + 1).TrimEnd(']'));
                else if (sl > 0)
                {
                    Transform t = go.transform;
                    string[] parts = token.Split('/');
                    for (int i = 0; i < parts.Length - 1; i++) { t = t.Find(parts[i]) ?? Child(t.gameObject, parts[i]).transform; tableMade.Add(t.gameObject); }
                    t.gameObject.AddComponent(FindType(parts[parts.Length - 1]));
                    named.Add(t.gameObject);
                }
                else if (token.Contains("!") || token.Contains("+"))
                {
                    string[] parts = token.Split('+');
                    string field = parts[0].TrimEnd('!');
                    if (parts[0].EndsWith("!")) s.inactive.Add(field);
                    s.extras[field] = parts;
                }
                else go.AddComponent(FindType(token));
            }
            Fill(go, s, 0);
            foreach (GameObject child in named) Fill(child, s, 1);
            foreach (string v in s.values) SetValue(go, v);
            if (!asset) EngineLoop.Adopt(go);
            return go;
        }

        static void SetValue(GameObject root, string token)
        {
            int eq = token.IndexOf('='), dot = token.LastIndexOf('.', eq);
            Transform t = dot == 0 ? root.transform : root.transform.Find(token.Substring(0, dot));
            string member = token.Substring(dot + 1, eq - dot - 1), value = token.Substring(eq + 1);
            foreach (Component c in t.gameObject.components)
            {
                PropertyInfo p = c.GetType().GetProperty(member);
                if (p != null && p.CanWrite) { p.SetValue(c, Parse(root, value, p.PropertyType)); return; }
                FieldInfo f = c.GetType().GetField(member, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
                if (f != null && Cloner.IsSerialized(f)) { f.SetValue(c, Parse(root, value, f.FieldType)); return; }
            }
            throw new ArgumentException("prefab table: no member " + token);
        }

        /// <summary>A value of the member's type; for an object or a component, value is the path of the object under the root.</summary>
        static object Parse(GameObject root, string value, Type type)
        {
            if (typeof(Object).IsAssignableFrom(type))
            {
                GameObject go = root.transform.Find(value).gameObject;
                return type == typeof(GameObject) ? go : (object)go.GetComponent(type);
            }
            return type.IsEnum ? Enum.Parse(type, value) : Convert.ChangeType(value, type, System.Globalization.CultureInfo.InvariantCulture);
        }

        /// <summary>The objects the table's child paths made; a field of that name anywhere below takes one of them.</summary>
        static readonly HashSet<GameObject> tableMade = new HashSet<GameObject>();

        static Transform Below(Transform t, string name)
        {
            foreach (Transform c in t.children)
            {
                Transform found = c.name == name && tableMade.Contains(c.gameObject) ? c : Below(c, name);
                if (found != null) return found;
            }
            return null;
        }

        class Spec
        {
            public readonly Dictionary<string, int> lengths = new Dictionary<string, int>();
            public readonly Dictionary<string, string[]> rows = new Dictionary<string, string[]>();
            public readonly Dictionary<string, string[]> extras = new Dictionary<string, string[]>();
            public readonly HashSet<string> inactive = new HashSet<string>();
            public readonly HashSet<string> unset = new HashSet<string>();
            public readonly List<string> values = new List<string>();
            /// <summary>Where a row prefab is held: its fields find their types there and above too, as a row made in the page does.</summary>
            public Transform outer;
        }

        static readonly Type[] artTypes = { typeof(Sprite), typeof(Texture), typeof(AudioClip), typeof(Material), typeof(Font), typeof(U2D.SpriteAtlas), typeof(Shader), typeof(Mesh) };

        static void Fill(GameObject go, Spec s, int depth)
        {
            foreach (Component c in go.components.ToArray())
            {
                if (c.GetType().Assembly == typeof(Object).Assembly) continue;
                foreach (FieldInfo f in Cloner.Fields(c.GetType()))
                {
                    if (!Cloner.IsSerialized(f) || f.FieldType.Assembly == typeof(object).Assembly && f.FieldType != typeof(string) && !f.FieldType.IsArray && !IsList(f.FieldType)) continue;
                    object v = f.GetValue(c);
                    // A length the table gives is the prefab's own list, even where the script starts one.
                    if (v != null && !(v is IList && s.lengths.ContainsKey(f.Name)) || s.unset.Contains(f.Name)) continue;
                    f.SetValue(c, Blank(go, f.Name, f.FieldType, s, depth));
                }
            }
        }

        static bool IsList(Type t) { return t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>); }

        static object Blank(GameObject owner, string name, Type t, Spec s, int depth)
        {
            if (t == typeof(string)) return string.Empty;
            if (t.IsArray || IsList(t))
            {
                Type e = t.IsArray ? t.GetElementType() : t.GetGenericArguments()[0];
                int n;
                s.lengths.TryGetValue(name, out n);
                IList items = t.IsArray ? (IList)Array.CreateInstance(e, n) : (IList)Activator.CreateInstance(t);
                for (int i = 0; i < n; i++)
                {
                    object item = typeof(Object).IsAssignableFrom(e) ? Element(owner, name + "[" + i + "]", e, s, depth, true) : (e.IsValueType || e == typeof(string) ? (e == typeof(string) ? (object)string.Empty : Activator.CreateInstance(e)) : Plain(owner, name + "[" + i + "]", e, s, depth));
                    if (t.IsArray) items[i] = item; else items.Add(item);
                }
                return items;
            }
            if (typeof(Events.UnityEventBase).IsAssignableFrom(t)) return t.IsAbstract ? null : Activator.CreateInstance(t);
            if (typeof(Object).IsAssignableFrom(t)) return Element(owner, name, t, s, depth, false);
            if (!t.IsAbstract && !t.IsInterface && t.GetCustomAttribute<SerializableAttribute>() != null && t.GetConstructor(Type.EmptyTypes) != null && !typeof(Delegate).IsAssignableFrom(t))
                return Activator.CreateInstance(t);
            return null;
        }

        /// <summary>An element of a plain [Serializable] class: its fields filled under a child named after it.</summary>
        static object Plain(GameObject owner, string name, Type t, Spec s, int depth)
        {
            if (t.IsAbstract || t.GetCustomAttribute<SerializableAttribute>() == null || t.GetConstructor(Type.EmptyTypes) == null) return null;
            object o = Activator.CreateInstance(t);
            GameObject at = Child(owner, name);
            foreach (FieldInfo f in Cloner.Fields(t))
                if (Cloner.IsSerialized(f) && f.GetValue(o) == null) f.SetValue(o, Blank(at, f.Name, f.FieldType, s, depth + 1));
            return o;
        }

        static object Element(GameObject owner, string name, Type t, Spec s, int depth, bool fresh)
        {
            foreach (Type art in artTypes) if (art.IsAssignableFrom(t)) return Resources.Placeholder(t, name);
            if (depth > 5 || t.IsAbstract && t != typeof(Component)) return null;
            if (t == typeof(GameObject))
            {
                string[] row;
                if (s.rows.TryGetValue(name, out row)) return Build(name, row, true, owner.transform);
                return FieldChild(owner, name, s, depth);
            }
            if (typeof(Transform).IsAssignableFrom(t)) return FieldChild(owner, name, s, depth).transform;
            if (!typeof(Component).IsAssignableFrom(t) || t == typeof(Component)) return null;
            if (!fresh && owner.transform.Find(name) == null)
                for (Transform p = owner.transform; p != null; p = p.parent ?? (p == owner.transform.root ? s.outer : null))
                {
                    Component have = p.gameObject.GetComponent(t);
                    if (have != null) return have;
                }
            GameObject child = Child(owner, name);
            Component made = child.GetComponent(t) ?? child.AddComponent(t);
            Dress(child, name, s, depth);
            return made;
        }

        static GameObject FieldChild(GameObject owner, string name, Spec s, int depth)
        {
            GameObject child = Child(owner, name);
            Dress(child, name, s, depth);
            return child;
        }

        /// <summary>The extra scripts and the inactive mark the table gives a field's child, then its own fields.</summary>
        static void Dress(GameObject child, string name, Spec s, int depth)
        {
            string[] extras;
            if (s.extras.TryGetValue(name, out extras))
                for (int i = 1; i < extras.Length; i++) child.AddComponent(FindType(extras[i]));
            if (s.inactive.Contains(name)) child.activeSelfValue = false;
            Fill(child, s, depth + 1);
        }

        /// <summary>The named object below the owner that the table made already, else a new child.</summary>
        static GameObject Child(GameObject owner, string name)
        {
            Transform have = Below(owner.transform, name) ?? owner.transform.Find(name);
            if (have != null) return have.gameObject;
            GameObject child = new GameObject(name, true);
            child.transform.parentValue = owner.transform;
            owner.transform.children.Add(child.transform);
            return child;
        }
    }
}
