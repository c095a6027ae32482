// Stand-in for the Unity player's frame loop and UnityEngine.Time (Unity engine): PlayerLoop.Frame runs one frame
// (Start, FixedUpdate steps, Update, Invokes, coroutines, LateUpdate, OnGUI, end-of-frame coroutines, destroys, level loads); Reset clears all.
// Also the copy that Object.Instantiate makes.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static class PlayerLoop
    {
        internal class Invocation { public MonoBehaviour owner; public string method; public float due, repeat; }
        internal static readonly List<GameObject> scene = new List<GameObject>();
        internal static readonly List<KeyValuePair<Object, float>> destroyQueue = new List<KeyValuePair<Object, float>>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<Invocation> invokes = new List<Invocation>();
        internal static string pendingLevel;
        internal static bool refocus;

        public static void Run(int frames, float deltaTime = 1f / 30f)
        {
            for (int i = 0; i < frames; i++) Frame(deltaTime);
        }

        public static void Frame(float deltaTime)
        {
            Time.Advance(deltaTime);
            Input.BeginFrame();
            if (refocus) { refocus = false; Broadcast("OnApplicationFocus", true, true); }
            // As Unity, a behaviour made during another's Start also starts before this frame's Update.
            for (bool more = true; more; )
            {
                more = false;
                foreach (MonoBehaviour mb in Behaviours())
                    if (mb.running && !mb.started && !mb.destroyed) { mb.started = more = true; EngineMessages.Call(mb, "Start"); }
            }
            FixedStep.Run(Behaviours());
            foreach (MonoBehaviour mb in Behaviours()) if (mb.running && mb.started && !mb.destroyed) EngineMessages.Call(mb, "Update");
            foreach (Invocation inv in invokes.ToArray())
            {
                if (!invokes.Contains(inv) || Time.time < inv.due) continue;
                if (inv.repeat > 0f) inv.due += inv.repeat; else invokes.Remove(inv);
                if (inv.owner.destroyed) { invokes.Remove(inv); continue; }
                if (!EngineMessages.Call(inv.owner, inv.method)) Debug.LogError("Trying to Invoke method: " + inv.owner.GetType().Name + "." + inv.method + " couldn't be called.");
            }
            ResumeCoroutines(false);
            foreach (MonoBehaviour mb in Behaviours()) if (mb.running && mb.started && !mb.destroyed) EngineMessages.Call(mb, "LateUpdate");
            GUI.BeginFrame();
            // OnGUI is called once per frame here, unlike Unity, which calls it once for each GUI
            // event, so at least a layout and a repaint pass each frame.
            foreach (MonoBehaviour mb in Behaviours()) if (mb.running && mb.started && !mb.destroyed) EngineMessages.Call(mb, "OnGUI");
            GUI.EndFrame();
            ResumeCoroutines(true);
            ApplyDestroys();
            if (pendingLevel != null) LoadLevelNow();
        }

        // The destroys that are due: at the end of a frame, and after a typed line (which Unity handles inside a frame).
        public static void ApplyDestroys()
        {
            foreach (KeyValuePair<Object, float> d in destroyQueue.ToArray())
                if (d.Value <= Time.time) { destroyQueue.Remove(d); if (d.Key) d.Key.DestroyNow(); }
        }

        // Destroys every scene object (without messages) and clears time, assets, prefs and pending work.
        public static void Reset()
        {
            foreach (GameObject g in scene.ToArray())
            {
                foreach (Component c in g.components) c.destroyed = true;
                g.destroyed = true;
            }
            scene.Clear(); destroyQueue.Clear(); coroutines.Clear(); invokes.Clear();
            pendingLevel = null;
            refocus = false;
            FixedStep.Reset();
            Time.Clear();
            Input.Clear();
            Resources.ClearCache();
            PlayerPrefs.Unload();
            Application.ResetState();
            SocialPlatforms.Local.ResetState();
        }

        static List<MonoBehaviour> Behaviours()
        {
            List<MonoBehaviour> list = new List<MonoBehaviour>();
            foreach (GameObject g in scene.ToArray())
                foreach (Component c in g.components) if (c is MonoBehaviour) list.Add((MonoBehaviour)c);
            return list;
        }

        static void ResumeCoroutines(bool endOfFrame)
        {
            foreach (Coroutine c in coroutines.ToArray())
                if (!c.done && c.Ready(endOfFrame)) c.Step(true);
        }

        internal static void Forget(MonoBehaviour mb)
        {
            invokes.RemoveAll(i => i.owner == mb);
            foreach (Coroutine c in coroutines.ToArray()) if (c.owner == mb) c.Finish();
        }

        // Brings the components of a subtree in line with whether it now takes part in the scene.
        internal static void Refresh(GameObject g)
        {
            if (g.destroyed) return;
            bool live = g.live;
            foreach (Component c in g.components.ToArray()) if (c.go == g) c.SetLive(live && g.live);
            foreach (Transform t in g.transform.children.ToArray()) Refresh(t.gameObject);
        }

        // Sends a message to every running behaviour, e.g. OnApplicationQuit or OnLevelWasLoaded(int).
        internal static void Broadcast(string message, object arg, bool hasArg)
        {
            foreach (MonoBehaviour mb in Behaviours()) if (mb.running && !mb.destroyed) EngineMessages.Call(mb, message, arg, hasArg);
        }

        static void LoadLevelNow()
        {
            string level = pendingLevel;
            pendingLevel = null;
            foreach (GameObject g in scene.ToArray())
                if (!g.destroyed && g.transform.parent == null && !g.keepOnLoad) g.DestroyNow();
            Application.SetLevel(level);
            Broadcast("OnLevelWasLoaded", Application.loadedLevel, true);
        }

        // A component type by its name, in any loaded assembly.
        static readonly Dictionary<string, Type> types = new Dictionary<string, Type>();
        internal static Type FindType(string name)
        {
            Type t;
            lock (types)
            {
                if (types.TryGetValue(name, out t)) return t;
                foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
                {
                    try { t = Array.Find(a.GetTypes(), x => (x.FullName == name || x.Name == name) && typeof(Component).IsAssignableFrom(x)); }
                    catch (ReflectionTypeLoadException) { }
                    if (t != null) break;
                }
                types[name] = t;
            }
            return t;
        }
    }

    public static class Time
    {
        static float scale = 1f;
        public static float time { get; private set; }
        public static float deltaTime { get; internal set; }
        public static float unscaledTime { get; private set; }
        public static float unscaledDeltaTime { get; private set; }
        /// <summary>
        /// In this stub this is the sum of the deltas given to Frame, unlike Unity, where it is
        /// real elapsed time, independent of frames and of timeScale.
        /// </summary>
        public static float realtimeSinceStartup { get { return unscaledTime; } }
        public static int frameCount { get; private set; }
        public static float fixedDeltaTime { get; set; } = 0.02f;
        public static float timeScale { get { return scale; } set { scale = value < 0f ? 0f : value; } }

        internal static void Advance(float dt)
        {
            frameCount++;
            unscaledDeltaTime = dt; unscaledTime += dt;
            // In this stub deltaTime is not capped, unlike Unity, which limits it to
            // Time.maximumDeltaTime; only FixedStep.Run caps its own steps at a third of a second.
            deltaTime = dt * scale; time += deltaTime;
        }
        internal static void Clear() { scale = 1f; time = deltaTime = unscaledTime = unscaledDeltaTime = 0f; frameCount = 0; }
    }

    // The copy made by Object.Instantiate: the hierarchy with its components; serialized fields are copied as Unity
    // copies them, and references into the source hierarchy point into the copy.
    static class EngineCloner
    {
        const BindingFlags Fields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        internal static GameObject Clone(GameObject src)
        {
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            GameObject copy = CopyTree(src, null, map);
            foreach (KeyValuePair<Object, Object> p in map)
                if (p.Key is Component && !(p.Key is Transform)) CopyFields(p.Key, p.Value, p.Key.GetType(), map);
            copy.name = src.name + "(Clone)";
            foreach (KeyValuePair<Object, Object> p in map)
                if (p.Value is GameObject) { ((GameObject)p.Value).isAsset = false; PlayerLoop.scene.Add((GameObject)p.Value); }
            PlayerLoop.Refresh(copy);
            return copy;
        }

        static GameObject CopyTree(GameObject src, Transform parent, Dictionary<Object, Object> map)
        {
            GameObject g = new GameObject(src.name, true);
            map[src] = g;
            g.tag = src.tag; g.layer = src.layer;
            if (!src.activeSelf) g.SetActive(false);
            Transform t = g.transform, st = src.transform;
            map[st] = t;
            if (parent != null) t.SetParent(parent, false);
            t.localPosition = st.localPosition; t.localRotation = st.localRotation; t.localScale = st.localScale;
            foreach (Component c in src.components)
            {
                if (c is Transform) continue;
                Component n = (Component)Activator.CreateInstance(c.GetType(), true);
                n.go = g;
                g.components.Add(n);
                map[c] = n;
                if (c is Behaviour) ((Behaviour)n).enabled = ((Behaviour)c).enabled;
            }
            foreach (Transform child in st.children) CopyTree(child.gameObject, t, map);
            return g;
        }

        internal static bool Serialized(FieldInfo f)
        {
            if (f.IsStatic || f.IsInitOnly || f.IsDefined(typeof(NonSerializedAttribute), false)) return false;
            if (typeof(Delegate).IsAssignableFrom(f.FieldType)) return false;
            if (f.IsPublic || f.IsDefined(typeof(SerializeField), false)) return true;
            // Backing field of a public auto-property (the stand-ins keep their state this way).
            if (f.Name.EndsWith(">k__BackingField"))
            {
                // A public auto-property's backing field counts as serialized in this stub, unlike
                // Unity, which serializes such a field only when it is marked [field:
                // SerializeField].
                PropertyInfo p = f.DeclaringType.GetProperty(f.Name.Substring(1, f.Name.IndexOf('>') - 1), Fields);
                return p != null && p.GetMethod != null && p.GetMethod.IsPublic;
            }
            return false;
        }

        static void CopyFields(object src, object dst, Type type, Dictionary<Object, Object> map)
        {
            for (Type t = type; t != null && t != typeof(Object) && t != typeof(object); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(Fields))
                    if (Serialized(f) && !(t == typeof(Component) || t == typeof(Behaviour) || t == typeof(MonoBehaviour)))
                        f.SetValue(dst, CopyValue(f.GetValue(src), map, 0));
        }

        static object CopyValue(object v, Dictionary<Object, Object> map, int depth)
        {
            if (v == null) return null;
            if (v is Object) { Object o; return map.TryGetValue((Object)v, out o) ? o : v; }
            Type t = v.GetType();
            if (t.IsPrimitive || t.IsEnum || v is string || depth > 8) return v;
            if (v is Array)
            {
                Array a = (Array)v, r = Array.CreateInstance(t.GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++) r.SetValue(CopyValue(a.GetValue(i), map, depth + 1), i);
                return r;
            }
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                IList l = (IList)v, r = (IList)Activator.CreateInstance(t);
                foreach (object e in l) r.Add(CopyValue(e, map, depth + 1));
                return r;
            }
            if (t.IsValueType || t.IsDefined(typeof(SerializableAttribute), false))
            {
                object r = t.IsValueType ? v : Activator.CreateInstance(t, true);
                if (!t.IsValueType || !t.Namespace.StartsWith("UnityEngine")) CopyFields(v, r, t, map, depth);
                return r;
            }
            // A field whose class is neither an engine Object nor marked [Serializable] shares the
            // source's object in this stub, unlike Unity, which does not serialize such a field,
            // so the copy keeps the value its new component was built with.
            return v;
        }

        static void CopyFields(object src, object dst, Type type, Dictionary<Object, Object> map, int depth)
        {
            for (Type t = type; t != null && t != typeof(object) && t != typeof(ValueType); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(Fields))
                    if (Serialized(f)) f.SetValue(dst, CopyValue(f.GetValue(src), map, depth + 1));
        }
    }
}
