// Stand-in for UnityEngine.Resources and the asset types (TextAsset, Texture, Texture2D, Sprite, Material, Shader,
// AudioClip, AnimationClip) (Unity engine): text assets (.xml .txt .json .bytes) and placeholder prefabs are read from
// <app folder>/Resources/; art is a blank placeholder named after its path (a .png/.jpg file there answers untyped loads).
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text;

namespace UnityEngine
{
    public static class Resources
    {
        static readonly Dictionary<string, Object> cache = new Dictionary<string, Object>();
        static readonly string[] textExts = { ".xml", ".txt", ".json", ".bytes" };
        static string Root { get { return Path.Combine(AppContext.BaseDirectory, "Resources"); } }

        public static Object Load(string path) { return Load(path, typeof(Object)); }
        public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }
        public static Object Load(string path, Type systemTypeInstance)
        {
            Type type = systemTypeInstance ?? typeof(Object);
            string key = path + "|" + type.FullName;
            Object o;
            if (cache.TryGetValue(key, out o) && o) return o;
            o = LoadNew(path, type);
            if ((object)o != null) cache[key] = o;
            return o;
        }

        static Object LoadNew(string path, Type type)
        {
            string file = Path.Combine(Root, path);
            if ((type == typeof(Object) || type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type)) && File.Exists(file + ".prefab"))
            {
                GameObject go = PlaceholderPrefab.Build(file + ".prefab");
                return type == typeof(Object) || type == typeof(GameObject) ? go : go.GetComponent(type);
            }
            if (type == typeof(Object) || type == typeof(TextAsset))
                foreach (string ext in textExts)
                    if (File.Exists(file + ext)) return new TextAsset(File.ReadAllBytes(file + ext)) { name = Path.GetFileName(path) };
            string name = Path.GetFileName(path);
            if (type == typeof(Object) && (File.Exists(file + ".png") || File.Exists(file + ".jpg"))) return new Texture2D(2, 2) { name = name };
            // A path with no prefab, text or image file behind it gives null here for these types,
            // but for any other concrete type the stub goes on to make a blank placeholder, where
            // Unity's Resources.Load returns null for a missing asset.
            if (type == typeof(Object) || type == typeof(GameObject) || type == typeof(TextAsset) || type.IsAbstract) return null;
            if (type == typeof(Texture)) type = typeof(Texture2D);
            if (typeof(Component).IsAssignableFrom(type))
            {
                GameObject holder = new GameObject(name, true);
                return holder.AddComponent(type);
            }
            Object art = (Object)Activator.CreateInstance(type, true);
            art.name = name;
            return art;
        }

        public static Object[] LoadAll(string path) { return LoadAll(path, typeof(Object)); }
        public static T[] LoadAll<T>(string path) where T : Object { return Array.ConvertAll(LoadAll(path, typeof(T)), o => (T)o); }
        // A folder's assets, or the asset at path when it names a prefab or text file.
        public static Object[] LoadAll(string path, Type systemTypeInstance)
        {
            List<Object> found = new List<Object>();
            string dir = Path.Combine(Root, path);
            bool file = File.Exists(dir + ".prefab") || Array.Exists(textExts, e => File.Exists(dir + e));
            Object single = file && !Directory.Exists(dir) ? Load(path, systemTypeInstance) : null;
            if (single) found.Add(single);
            if (Directory.Exists(dir))
                foreach (string f in Directory.GetFiles(dir, "*", SearchOption.AllDirectories))
                {
                    string ext = Path.GetExtension(f), rel = Path.GetRelativePath(Root, f).Replace('\\', '/');
                    rel = rel.Substring(0, rel.Length - ext.Length);
                    Type natural = ext == ".prefab" ? typeof(GameObject) : Array.IndexOf(textExts, ext) >= 0 ? typeof(TextAsset)
                        : ext == ".png" || ext == ".jpg" ? typeof(Texture2D) : null;
                    if (natural == null) continue;
                    Object o = systemTypeInstance.IsAssignableFrom(natural) ? Load(rel, natural)
                        : natural == typeof(GameObject) && typeof(Component).IsAssignableFrom(systemTypeInstance) ? Load(rel, systemTypeInstance) : null;
                    if (o && !found.Contains(o)) found.Add(o);
                }
            return Typed(found, systemTypeInstance);
        }

        internal static Object[] Typed(List<Object> list, Type type)
        {
            Array a = Array.CreateInstance(type, list.Count);
            for (int i = 0; i < list.Count; i++) a.SetValue(list[i], i);
            return (Object[])a;
        }

        public static Object[] FindObjectsOfTypeAll(Type type) { return Typed(new List<Object>(Object.AllOfType(type)), type); }
        public static T[] FindObjectsOfTypeAll<T>() where T : Object { return (T[])FindObjectsOfTypeAll(typeof(T)); }

        /// <summary>
        /// Only drops the asset from this stub's cache, so a later Load builds a new object; Unity
        /// frees the asset's memory and reloads it from disk on the next access.
        /// </summary>
        public static void UnloadAsset(Object assetToUnload)
        {
            foreach (KeyValuePair<string, Object> kv in new List<KeyValuePair<string, Object>>(cache))
                if (ReferenceEquals(kv.Value, assetToUnload)) cache.Remove(kv.Key);
        }
        /// <summary>
        /// Frees nothing and returns a new AsyncOperation, while Unity's UnloadUnusedAssets unloads
        /// assets that are no longer referenced.
        /// </summary>
        public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation(); }

        internal static void ClearCache()
        {
            foreach (Object o in cache.Values) o.destroyed = true;
            cache.Clear();
        }
    }

    // Placeholder prefab: one line an object, "Path/To/Obj: Comp1, Comp2", the root first; "Path/To/Obj/field = Other/Path"
    // makes a field (or field[i]) refer to another object of the prefab, "Path/To/Obj/field = value" sets a value
    // ("Path/To/Obj/m_IsActive = false", as Unity serializes it, makes the object inactive; "Path/To/Obj/layer = 9" sets its
    // layer; a Vector2 or Vector3 value is written "x, y" or "x, y, z"), and
    // "Path/To/Obj/onChange = Other/Path.Method" adds to an event list a delegate calling Method of Other/Path's behaviour.
    static class PlaceholderPrefab
    {
        internal static GameObject Build(string file) { return Build(File.ReadAllLines(file), file); }

        // Also the start's demo object: the one line "Name: Name".
        internal static GameObject Build(string[] lines, string file)
        {
            GameObject root = null;
            Dictionary<string, GameObject> byPath = new Dictionary<string, GameObject>();
            List<Component> listed = new List<Component>();
            List<string[]> refs = new List<string[]>();
            foreach (string raw in lines)
            {
                string line = raw.Trim();
                if (line == "" || line.StartsWith("#") || line.StartsWith("//")) continue;
                int eq = line.IndexOf('=');
                if (eq > 0) { refs.Add(new[] { line.Substring(0, eq).Trim().Trim('/'), line.Substring(eq + 1).Trim().Trim('/') }); continue; }
                int colon = line.IndexOf(':');
                string path = (colon < 0 ? line : line.Substring(0, colon)).Trim().Trim('/');
                GameObject go = Node(path, byPath);
                if (root == null) root = go;
                if (colon < 0) continue;
                foreach (string comp in line.Substring(colon + 1).Split(','))
                {
                    string cn = comp.Trim();
                    if (cn == "") continue;
                    Type t = PlayerLoop.FindType(cn);
                    if (t == null || !typeof(Component).IsAssignableFrom(t)) { Debug.LogError("Prefab " + file + ": unknown component " + cn); continue; }
                    listed.Add(go.AddComponent(t));
                }
            }
            if (root == null) root = new GameObject(Path.GetFileNameWithoutExtension(file), true);
            foreach (string[] r in refs) Refer(r[0], r[1], byPath, listed, file);
            foreach (Component c in listed) Fill(c);
            return root;
        }

        // "Parent/field = Other/Path" (or "Parent/field[i] = Other/Path"): the field of Parent's listed components (or its
        // element i) refers to the object at Other/Path; a right side that is no path is a value for a field or property.
        static void Refer(string left, string right, Dictionary<string, GameObject> byPath, List<Component> listed, string file)
        {
            int slash = left.LastIndexOf('/'), index = -1;
            GameObject owner, target;
            string member = slash < 0 ? "" : left.Substring(slash + 1);
            int br = member.IndexOf('[');
            if (br > 0 && member.EndsWith("]") && int.TryParse(member.Substring(br + 1, member.Length - br - 2), out index)) member = member.Substring(0, br);
            byPath.TryGetValue(right, out target);
            // "Path/list = Other/Path.Method": a delegate of the list calls Method of Other/Path's behaviour that has it.
            int dot = right.LastIndexOf('.');
            GameObject handlerObject;
            Component handler = target == null && dot > 0 && byPath.TryGetValue(right.Substring(0, dot), out handlerObject)
                ? listed.Find(h => h.gameObject == handlerObject && h.GetType().GetMethod(right.Substring(dot + 1), BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic) != null) : null;
            if (slash >= 0 && byPath.TryGetValue(left.Substring(0, slash), out owner) && member == "m_IsActive") { owner.SetActive(bool.Parse(right)); return; }
            if (slash >= 0 && byPath.TryGetValue(left.Substring(0, slash), out owner) && member == "layer") { owner.layer = int.Parse(right); return; }
            if (slash >= 0 && byPath.TryGetValue(left.Substring(0, slash), out owner))
                foreach (Component c in listed)
                {
                    if (c.gameObject != owner) continue;
                    FieldInfo f = null; PropertyInfo p = null;
                    const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
                    for (Type t = c.GetType(); t != null && f == null && p == null; t = t.BaseType)
                    {
                        f = t.GetField(member, flags);
                        if (f == null) { p = t.GetProperty(member, flags); if (p != null && !p.CanWrite) p = null; }
                    }
                    Type mt = f != null ? f.FieldType : p != null ? p.PropertyType : null;
                    if (mt == null) continue;
                    object value;
                    if (handler != null)
                    {
                        System.Collections.IList l = (System.Collections.IList)(f != null ? f.GetValue(c) : p.GetValue(c)) ?? (System.Collections.IList)Activator.CreateInstance(mt);
                        l.Add(Activator.CreateInstance(mt.GetGenericArguments()[0], handler, right.Substring(dot + 1)));
                        value = l;
                    }
                    else if (index >= 0 && (target != null || mt.IsGenericType && VectorType(mt.GetGenericArguments()[0]) || mt.IsArray && VectorType(mt.GetElementType())))
                    {
                        Type et = mt.IsArray ? mt.GetElementType() : mt.GetGenericArguments()[0];
                        System.Collections.IList old = (System.Collections.IList)(f != null ? f.GetValue(c) : p.GetValue(c));
                        System.Collections.IList l = mt.IsArray ? Array.CreateInstance(et, Math.Max(index + 1, old == null ? 0 : old.Count)) : old ?? (System.Collections.IList)Activator.CreateInstance(mt);
                        for (int i = 0; mt.IsArray && old != null && i < old.Count; i++) l[i] = old[i];
                        while (l.Count <= index) l.Add(et.IsValueType ? Activator.CreateInstance(et) : null);
                        l[index] = target != null ? ObjectFor(target, et) : VectorValue(right, et);
                        value = l;
                    }
                    else if (target != null) value = ObjectFor(target, mt);
                    else value = mt.IsEnum ? Enum.Parse(mt, right) : VectorType(mt) ? VectorValue(right, mt)
                        : Convert.ChangeType(right, mt, System.Globalization.CultureInfo.InvariantCulture);
                    if (f != null) f.SetValue(c, value); else p.SetValue(c, value);
                    return;
                }
            Debug.LogError("Prefab " + file + ": bad reference " + left + " = " + right);
        }

        static bool VectorType(Type t) { return t == typeof(Vector2) || t == typeof(Vector3); }

        // "x, y" or "x, y, z" (a collider's size, an offset, a path's node "nodes[i]").
        static object VectorValue(string text, Type t)
        {
            float[] v = Array.ConvertAll(text.Trim('(', ')').Split(','), x => float.Parse(x, System.Globalization.CultureInfo.InvariantCulture));
            Vector3 p = new Vector3(v[0], v.Length > 1 ? v[1] : 0f, v.Length > 2 ? v[2] : 0f);
            return t == typeof(Vector2) ? (object)(Vector2)p : p;
        }

        static object ObjectFor(GameObject target, Type t)
        {
            if (t == typeof(GameObject)) return target;
            return typeof(Component).IsAssignableFrom(t) ? target.GetComponent(t) ?? (t.IsAbstract ? null : target.AddComponent(t)) : null;
        }

        static GameObject Node(string path, Dictionary<string, GameObject> byPath)
        {
            GameObject go;
            if (byPath.TryGetValue(path, out go)) return go;
            int slash = path.LastIndexOf('/');
            go = new GameObject(slash < 0 ? path : path.Substring(slash + 1), true);
            if (slash >= 0) go.transform.SetParent(Node(path.Substring(0, slash), byPath).transform, false);
            byPath[path] = go;
            return go;
        }

        // Each serialized GameObject/Component field still null takes the direct child named after the field (its
        // component of the field's type), or else a new blank child of that name.
        static void Fill(Component c)
        {
            for (Type t = c.GetType(); t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    Type ft = f.FieldType;
                    if (!EngineCloner.Serialized(f) || f.Name.EndsWith(">k__BackingField") || f.IsDefined(typeof(HideInInspector), false)) continue;
                    Type et = ft.IsArray ? ft.GetElementType() : ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>) ? ft.GetGenericArguments()[0] : null;
                    if (et != null) { FillList(c, f, et); continue; }
                    if (!(ft == typeof(GameObject) || typeof(Component).IsAssignableFrom(ft)) || ft.IsAbstract) continue;
                    if ((object)f.GetValue(c) != null) continue;
                    Transform listed = c.transform.children.Find(x => x.name == f.Name);
                    GameObject child = listed != null ? listed.gameObject : new GameObject(f.Name, true);
                    child.transform.SetParent(c.transform, false);
                    f.SetValue(c, ft == typeof(GameObject) ? (object)child : child.GetComponent(ft) ?? child.AddComponent(ft));
                }
        }

        // An array or List<T> field takes the listed direct children named "field[i]" as its element i; one still null
        // becomes empty, as Unity never leaves a serialized array null.
        static void FillList(Component c, FieldInfo f, Type et)
        {
            Dictionary<int, GameObject> items = new Dictionary<int, GameObject>();
            int n = 0, i;
            if (et == typeof(GameObject) || typeof(Component).IsAssignableFrom(et))
                foreach (Transform t in c.transform.children)
                    if (t.name.StartsWith(f.Name + "[") && t.name.EndsWith("]") && int.TryParse(t.name.Substring(f.Name.Length + 1, t.name.Length - f.Name.Length - 2), out i) && i >= 0)
                    { items[i] = t.gameObject; n = Math.Max(n, i + 1); }
            if (n == 0 && f.GetValue(c) != null) return;
            Array a = Array.CreateInstance(et, n);
            foreach (KeyValuePair<int, GameObject> kv in items)
                a.SetValue(et == typeof(GameObject) ? (object)kv.Value : kv.Value.GetComponent(et) ?? (et.IsAbstract ? null : kv.Value.AddComponent(et)), kv.Key);
            if (f.FieldType.IsArray) { f.SetValue(c, a); return; }
            System.Collections.IList list = (System.Collections.IList)Activator.CreateInstance(f.FieldType);
            foreach (object o in a) list.Add(o);
            f.SetValue(c, list);
        }
    }

    public class TextAsset : Object
    {
        readonly byte[] data;
        public TextAsset() { data = new byte[0]; }
        internal TextAsset(byte[] bytes) { data = bytes; }
        public byte[] bytes { get { return (byte[])data.Clone(); } }
        public string text
        {
            get
            {
                string s = Encoding.UTF8.GetString(data);
                return s.Length > 0 && s[0] == '\uFEFF' ? s.Substring(1) : s;
            }
        }
        public override string ToString() { return text; }
    }

    public enum TextureFormat { Alpha8 = 1, ARGB4444 = 2, RGB24 = 3, RGBA32 = 4, ARGB32 = 5, RGB565 = 7 }
    public class Texture : Object
    {
        public virtual int width { get; set; }
        public virtual int height { get; set; }
    }

    public class Texture2D : Texture
    {
        byte[] rgba;
        public TextureFormat format { get; private set; }  // RGBA kept whatever the format
        public Texture2D(int width, int height) : this(width, height, TextureFormat.RGBA32, true) { }
        /// <summary>
        /// The mipmap argument is ignored and no mip chain is kept, where Unity allocates mip
        /// levels when it is true.
        /// </summary>
        public Texture2D(int width, int height, TextureFormat format, bool mipmap)
        {
            this.width = width; this.height = height; this.format = format;
            rgba = new byte[width * height * 4];
        }
        internal Texture2D() : this(2, 2) { }
        void SetPixel(int x, int y, Color c)
        {
            if (x < 0 || y < 0 || x >= width || y >= height) return;
            float[] v = { c.r, c.g, c.b, c.a };
            for (int i = 0; i < 4; i++) rgba[(y * width + x) * 4 + i] = (byte)Math.Round(Mathf.Clamp01(v[i]) * 255f);
        }
        /// <summary>
        /// Has an empty body, where Unity uploads the pixel changes to the GPU.
        /// </summary>
        public void Apply() { }
        // Nothing is rendered, so the screen reads back as opaque black.
        public void ReadPixels(Rect source, int destX, int destY)
        {
            for (int y = 0; y < (int)source.height; y++)
                for (int x = 0; x < (int)source.width; x++) SetPixel(destX + x, destY + y, Color.black);
        }
        public byte[] EncodeToPNG()
        {
            MemoryStream raw = new MemoryStream();
            for (int y = height - 1; y >= 0; y--)
            {
                raw.WriteByte(0);
                raw.Write(rgba, y * width * 4, width * 4);
            }
            MemoryStream z = new MemoryStream();
            using (System.IO.Compression.ZLibStream zs = new System.IO.Compression.ZLibStream(z, System.IO.Compression.CompressionLevel.Fastest, true)) raw.WriteTo(zs);
            MemoryStream png = new MemoryStream();
            png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 }, 0, 8);
            byte[] ihdr = new byte[13];
            BigEndian(ihdr, 0, width); BigEndian(ihdr, 4, height); ihdr[8] = 8; ihdr[9] = 6;
            Chunk(png, "IHDR", ihdr); Chunk(png, "IDAT", z.ToArray()); Chunk(png, "IEND", new byte[0]);
            return png.ToArray();
        }
        static void BigEndian(byte[] b, int at, int v) { b[at] = (byte)(v >> 24); b[at + 1] = (byte)(v >> 16); b[at + 2] = (byte)(v >> 8); b[at + 3] = (byte)v; }
        static void Chunk(Stream s, string type, byte[] data)
        {
            byte[] head = new byte[8]; BigEndian(head, 0, data.Length); Encoding.ASCII.GetBytes(type, 0, 4, head, 4);
            s.Write(head, 0, 8); s.Write(data, 0, data.Length);
            uint crc = 0xFFFFFFFF;
            for (int i = 4; i < 8 + data.Length; i++)
            {
                crc ^= i < 8 ? head[i] : data[i - 8];
                for (int k = 0; k < 8; k++) crc = (crc & 1) != 0 ? 0xEDB88320 ^ (crc >> 1) : crc >> 1;
            }
            byte[] c = new byte[4]; BigEndian(c, 0, (int)~crc); s.Write(c, 0, 4);
        }
    }

    public class Sprite : Object { }

    public class Shader : Object
    {
        /// <summary>
        /// Gives a new Shader named after any name at all, where Unity's Shader.Find returns null
        /// when no shader of that name exists.
        /// </summary>
        public static Shader Find(string name) { return new Shader { name = name }; }
    }

    public class Material : Object
    {
        public Material(Shader shader) { this.shader = shader; }
        public Material(Material source) { shader = source.shader; mainTexture = source.mainTexture; color = source.color; name = source.name; }
        internal Material() { }
        public Shader shader { get; set; }
        public Texture mainTexture { get; set; }
        public Color color { get; set; } = Color.white;
    }

    public class AudioClip : Object
    {
        public float length { get; set; }
    }

    public enum WrapMode { Default = 0, Once = 1, Loop = 2, PingPong = 4, ClampForever = 8 }

    public class AnimationClip : Object
    {
        public float length { get; set; }
        public WrapMode wrapMode { get; set; }
    }
}
