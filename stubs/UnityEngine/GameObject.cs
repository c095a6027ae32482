// Stand-in for UnityEngine.GameObject (Unity engine): components, activation (Awake/OnEnable/OnDisable through the
// player loop), lookup by name/path/tag, SendMessage/BroadcastMessage/SendMessageUpwards and the Unity 4 shortcuts.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool isAsset, keepOnLoad;
        bool activeFlag = true;
        Transform tr;

        public GameObject() : this("New Game Object") { }
        public GameObject(string name) : this(name, false) { }
        public GameObject(string name, params Type[] components) : this(name, false)
        {
            foreach (Type t in components) AddComponent(t);
        }
        internal GameObject(string name, bool asset)
        {
            this.name = name;
            isAsset = asset;
            tr = new Transform();
            tr.go = this;
            components.Add(tr);
            if (!asset) PlayerLoop.scene.Add(this);
        }

        public Transform transform { get { return tr; } }
        public GameObject gameObject { get { return this; } }
        /// <summary>
        /// Takes any string in this stub; Unity throws when the tag is not defined in the tag
        /// manager.
        /// </summary>
        public string tag { get; set; } = "Untagged";
        public int layer { get; set; }
        public bool activeSelf { get { return activeFlag; } }
        public bool activeInHierarchy { get { return activeFlag && (tr.parent == null || tr.parent.gameObject.activeInHierarchy); } }
        internal bool live { get { return !isAsset && !destroyed && activeInHierarchy; } }

        public void SetActive(bool value)
        {
            // A destroyed object silently ignores SetActive in this stub; Unity throws a
            // MissingReferenceException.
            if (activeFlag == value || destroyed) return;
            activeFlag = value;
            PlayerLoop.Refresh(this);
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
        public Component AddComponent(string className)
        {
            Type t = PlayerLoop.FindType(className);
            if (t == null) { Debug.LogError("AddComponent: class '" + className + "' not found"); return null; }
            return AddComponent(t);
        }
        public Component AddComponent(Type type)
        {
            if (type == typeof(Transform)) return tr;
            foreach (RequireComponent rc in type.GetCustomAttributes(typeof(RequireComponent), true))
                foreach (Type req in new[] { rc.m_Type0, rc.m_Type1, rc.m_Type2 })
                    if (req != null && GetComponent(req) == null) AddComponent(req);
            Component c = (Component)Activator.CreateInstance(type, true);
            c.go = this;
            components.Add(c);
            c.SetLive(live);
            return c;
        }

        public T GetComponent<T>()
        {
            foreach (Component c in components) if (c is T) return (T)(object)c;
            return default(T);
        }
        public Component GetComponent(Type type)
        {
            foreach (Component c in components) if (type.IsInstanceOfType(c)) return c;
            return null;
        }
        public Component GetComponent(string type)
        {
            foreach (Component c in components) if (c.GetType().Name == type || c.GetType().FullName == type) return c;
            return null;
        }
        public T[] GetComponents<T>() { return Collect<T>(false, false, true, false).ToArray(); }
        public Component[] GetComponents(Type type) { return OfType(components.ToArray(), type); }
        public T GetComponentInChildren<T>() { List<T> l = Collect<T>(true, false, false, true); return l.Count > 0 ? l[0] : default(T); }
        public Component GetComponentInChildren(Type type) { Component[] a = GetComponentsInChildren(type); return a.Length > 0 ? a[0] : null; }
        public T[] GetComponentsInChildren<T>() { return Collect<T>(true, false, false, false).ToArray(); }
        public T[] GetComponentsInChildren<T>(bool includeInactive) { return Collect<T>(true, false, includeInactive, false).ToArray(); }
        public Component[] GetComponentsInChildren(Type type, bool includeInactive = false) { return OfType(Collect<Component>(true, false, includeInactive, false).ToArray(), type); }
        static Component[] OfType(Component[] a, Type type) { return Array.FindAll(a, c => type.IsInstanceOfType(c)); }
        public T GetComponentInParent<T>() { List<T> l = Collect<T>(false, true, false, true); return l.Count > 0 ? l[0] : default(T); }
        public T[] GetComponentsInParent<T>(bool includeInactive = false) { return Collect<T>(false, true, includeInactive, false).ToArray(); }

        List<T> Collect<T>(bool down, bool up, bool includeInactive, bool firstOnly)
        {
            List<T> list = new List<T>();
            Stack<GameObject> todo = new Stack<GameObject>();
            todo.Push(this);
            while (todo.Count > 0)
            {
                GameObject g = todo.Pop();
                if (g.destroyed || (!includeInactive && !(up ? g.activeInHierarchy : g.activeSelf))) continue;
                foreach (Component c in g.components) if (c is T) { list.Add((T)(object)c); if (firstOnly) return list; }
                if (up && g.tr.parent != null) todo.Push(g.tr.parent.gameObject);
                if (down) for (int i = g.tr.children.Count - 1; i >= 0; i--) todo.Push(g.tr.children[i].gameObject);
            }
            return list;
        }

        public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
        {
            Deliver(new List<GameObject> { this }, methodName, value, options);
        }
        public void SendMessage(string methodName, SendMessageOptions options) { SendMessage(methodName, null, options); }
        public void SendMessageUpwards(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
        {
            List<GameObject> list = new List<GameObject>();
            for (Transform t = tr; t != null; t = t.parent) list.Add(t.gameObject);
            Deliver(list, methodName, value, options);
        }
        public void SendMessageUpwards(string methodName, SendMessageOptions options) { SendMessageUpwards(methodName, null, options); }
        public void BroadcastMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
        {
            List<GameObject> list = new List<GameObject>();
            foreach (Transform t in GetComponentsInChildren<Transform>()) list.Add(t.gameObject);
            Deliver(list, methodName, value, options);
        }
        public void BroadcastMessage(string methodName, SendMessageOptions options) { BroadcastMessage(methodName, null, options); }

        void Deliver(List<GameObject> targets, string methodName, object value, SendMessageOptions options)
        {
            bool received = false;
            foreach (GameObject g in targets)
            {
                if (g.destroyed || !g.activeInHierarchy) continue;
                foreach (Component c in g.components.ToArray())
                    if (c is MonoBehaviour && !c.destroyed && EngineMessages.Send((MonoBehaviour)c, methodName, value)) received = true;
            }
            if (!received && options == SendMessageOptions.RequireReceiver)
                Debug.LogError("SendMessage " + methodName + " has no receiver!");
        }

        public static GameObject Find(string name)
        {
            string[] parts = name.Split('/');
            foreach (GameObject g in PlayerLoop.scene.ToArray())
            {
                if (g.destroyed || !g.activeInHierarchy) continue;
                Transform t = g.tr; int i = parts.Length - 1;
                while (i >= 0 && parts[i] != "" && t != null && t.name == parts[i]) { t = t.parent; i--; }
                if (i < 0 || (i == 0 && parts[0] == "" && t == null)) return g;
            }
            return null;
        }

        // Unity 4 shortcuts.
        public Rigidbody2D rigidbody2D { get { return GetComponent<Rigidbody2D>(); } }
        public Collider collider { get { return GetComponent<Collider>(); } }
        public Camera camera { get { return GetComponent<Camera>(); } }
        public Light light { get { return GetComponent<Light>(); } }
        public ParticleSystem particleSystem { get { return GetComponent<ParticleSystem>(); } }

        internal override void DestroyNow()
        {
            if (destroyed) return;
            List<GameObject> tree = new List<GameObject>();
            foreach (Transform t in tr.GetComponentsInChildren<Transform>(true)) tree.Add(t.gameObject);
            foreach (GameObject g in tree) foreach (Component c in g.components.ToArray()) c.SetLive(false);
            foreach (GameObject g in tree)
                foreach (Component c in g.components.ToArray())
                    if (c is MonoBehaviour && ((MonoBehaviour)c).awoken) EngineMessages.Call((MonoBehaviour)c, "OnDestroy");
            if (tr.parent != null) tr.parent.children.Remove(tr);
            foreach (GameObject g in tree)
            {
                foreach (Component c in g.components) { c.destroyed = true; if (c is MonoBehaviour) PlayerLoop.Forget((MonoBehaviour)c); }
                g.destroyed = true;
                PlayerLoop.scene.Remove(g);
            }
        }
    }
}
