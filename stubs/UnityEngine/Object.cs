// Stand-in for UnityEngine.Object, Component, Behaviour, the yield instructions and the engine's attributes and enums
// (Unity engine): destroyed objects compare equal to null, Destroy runs at the end of the frame, Instantiate deep-copies.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        static int nextId;
        internal static readonly List<WeakReference<Object>> all = new List<WeakReference<Object>>();
        readonly int id;
        internal bool destroyed;
        string objName = "";

        public Object()
        {
            id = --nextId;
            lock (all)
            {
                if (all.Count % 4096 == 4095) all.RemoveAll(w => { Object o; return !w.TryGetTarget(out o); });
                all.Add(new WeakReference<Object>(this));
            }
        }

        public virtual string name { get { return objName; } set { objName = value ?? ""; } }
        public int GetInstanceID() { return id; }
        public override string ToString() { return name + " (" + GetType().FullName + ")"; }
        public override bool Equals(object o) { Object ob = o as Object; return (object)ob != null || o == null ? this == ob : false; }
        public override int GetHashCode() { return id; }

        static bool IsNull(Object o) { return (object)o == null || o.destroyed; }
        public static bool operator ==(Object a, Object b)
        {
            if (IsNull(a) || IsNull(b)) return IsNull(a) && IsNull(b);
            return ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public static implicit operator bool(Object o) { return !IsNull(o); }

        public static void Destroy(Object obj) { Destroy(obj, 0f); }
        public static void Destroy(Object obj, float t)
        {
            if (IsNull(obj)) return;
            PlayerLoop.destroyQueue.Add(new KeyValuePair<Object, float>(obj, Time.time + t));
        }
        public static void DestroyImmediate(Object obj) { if (!IsNull(obj)) obj.DestroyNow(); }
        /// <summary>
        /// The allowDestroyingAssets argument is ignored in this stub, and neither overload checks
        /// for assets, unlike Unity, which refuses with an error to destroy an asset unless this
        /// flag is true.
        /// </summary>
        public static void DestroyImmediate(Object obj, bool allowDestroyingAssets) { DestroyImmediate(obj); }
        internal virtual void DestroyNow() { destroyed = true; }

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? (target is Component ? ((Component)target).gameObject : null);
            if (go != null) go.transform.root.gameObject.keepOnLoad = true;
        }

        public static Object Instantiate(Object original)
        {
            if (IsNull(original)) throw new ArgumentException("The Object you want to instantiate is null.");
            if (original is GameObject) return EngineCloner.Clone((GameObject)original);
            if (original is Component)
            {
                Component c = (Component)original;
                GameObject copy = EngineCloner.Clone(c.gameObject);
                return copy.components[c.gameObject.components.IndexOf(c)];
            }
            Object o = (Object)original.MemberwiseCloneInternal();
            o.name = original.name + "(Clone)";
            return o;
        }
        object MemberwiseCloneInternal()
        {
            Object o = (Object)MemberwiseClone();
            typeof(Object).GetField("id", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(o, --nextId);
            lock (all) all.Add(new WeakReference<Object>(o));
            return o;
        }

        public static Object FindObjectOfType(Type type)
        {
            Object[] found = FindObjectsOfType(type);
            return found.Length > 0 ? found[0] : null;
        }
        public static T FindObjectOfType<T>() where T : Object { return (T)FindObjectOfType(typeof(T)); }
        public static Object[] FindObjectsOfType(Type type)
        {
            List<Object> list = new List<Object>();
            foreach (GameObject go in PlayerLoop.scene.ToArray())
            {
                if (go.destroyed || !go.activeInHierarchy) continue;
                if (type.IsInstanceOfType(go)) list.Add(go);
                foreach (Component c in go.components) if (type.IsInstanceOfType(c)) list.Add(c);
            }
            return Resources.Typed(list, type);
        }
        public static T[] FindObjectsOfType<T>() where T : Object { return (T[])FindObjectsOfType(typeof(T)); }

        // Every live object of a type, assets and inactive objects included.
        internal static Object[] AllOfType(Type type)
        {
            List<Object> list = new List<Object>();
            lock (all)
            {
                all.RemoveAll(w => { Object o; return !w.TryGetTarget(out o) || o.destroyed; });
                foreach (WeakReference<Object> w in all) { Object o; if (w.TryGetTarget(out o) && type.IsInstanceOfType(o)) list.Add(o); }
            }
            return list.ToArray();
        }
    }

    public class Component : Object
    {
        internal GameObject go;
        public GameObject gameObject { get { return go; } }
        public Transform transform { get { return go == null ? null : go.transform; } }
        public override string name { get { return go == null ? base.name : go.name; } set { if (go != null) go.name = value; else base.name = value; } }
        public string tag { get { return go.tag; } set { go.tag = value; } }

        public T GetComponent<T>() { return go.GetComponent<T>(); }
        public Component GetComponent(Type type) { return go.GetComponent(type); }
        public Component GetComponent(string type) { return go.GetComponent(type); }
        public T[] GetComponents<T>() { return go.GetComponents<T>(); }
        public Component[] GetComponents(Type type) { return go.GetComponents(type); }
        public T GetComponentInChildren<T>() { return go.GetComponentInChildren<T>(); }
        public Component GetComponentInChildren(Type type) { return go.GetComponentInChildren(type); }
        public T[] GetComponentsInChildren<T>() { return go.GetComponentsInChildren<T>(); }
        public T[] GetComponentsInChildren<T>(bool includeInactive) { return go.GetComponentsInChildren<T>(includeInactive); }
        public Component[] GetComponentsInChildren(Type type, bool includeInactive = false) { return go.GetComponentsInChildren(type, includeInactive); }
        public T GetComponentInParent<T>() { return go.GetComponentInParent<T>(); }
        public T[] GetComponentsInParent<T>(bool includeInactive = false) { return go.GetComponentsInParent<T>(includeInactive); }

        public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver) { go.SendMessage(methodName, value, options); }
        public void SendMessage(string methodName, SendMessageOptions options) { go.SendMessage(methodName, options); }
        public void SendMessageUpwards(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver) { go.SendMessageUpwards(methodName, value, options); }
        public void SendMessageUpwards(string methodName, SendMessageOptions options) { go.SendMessageUpwards(methodName, options); }
        public void BroadcastMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver) { go.BroadcastMessage(methodName, value, options); }
        public void BroadcastMessage(string methodName, SendMessageOptions options) { go.BroadcastMessage(methodName, options); }

        // Unity 4 shortcuts.
        public Rigidbody2D rigidbody2D { get { return go.rigidbody2D; } }
        public Collider collider { get { return go.collider; } }
        public Camera camera { get { return go.camera; } }
        public Light light { get { return go.light; } }
        public ParticleSystem particleSystem { get { return go.particleSystem; } }

        // Called when the object starts or stops taking part in the scene (active in hierarchy, not an asset).
        internal virtual void SetLive(bool live) { }
        internal override void DestroyNow()
        {
            if (destroyed) return;
            if (this is Transform) { Debug.LogError("Can't remove component. Destroying the transform would destroy the game object."); return; }
            SetLive(false);
            if (go != null) go.components.Remove(this);
            destroyed = true;
        }
    }

    public class Behaviour : Component
    {
        bool on = true;
        public bool enabled
        {
            get { return on; }
            set { if (on == value) return; on = value; if (go != null) SetLive(go.live); }
        }
    }

    public class YieldInstruction { }
    public sealed class WaitForSeconds : YieldInstruction
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }
    public sealed class WaitForEndOfFrame : YieldInstruction { }
    public class AsyncOperation : YieldInstruction
    {
        /// <summary>
        /// In this stub an operation is always done, with full progress, unlike Unity, where isDone
        /// turns true only once the operation completes; a coroutine that yields one here goes on
        /// at its next resume.
        /// </summary>
        public bool isDone { get { return true; } }
        public float progress { get { return 1f; } }
    }

    public enum SendMessageOptions { RequireReceiver = 0, DontRequireReceiver = 1 }
    public enum Space { World = 0, Self = 1 }

    [AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute { }
    [AttributeUsage(AttributeTargets.Field)] public sealed class HideInInspector : Attribute { }
    /// <summary>
    /// The header text is dropped in this stub, unlike Unity, whose HeaderAttribute keeps it in a
    /// readonly header field.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)] public class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }
    /// <summary>
    /// The menu name is dropped in this stub, unlike Unity, which keeps it to place the component
    /// in the editor's Add Component menu.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)] public sealed class AddComponentMenu : Attribute { public AddComponentMenu(string menuName) { } }
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class RequireComponent : Attribute
    {
        public Type m_Type0, m_Type1, m_Type2;
        public RequireComponent(Type requiredComponent) { m_Type0 = requiredComponent; }
        public RequireComponent(Type a, Type b) { m_Type0 = a; m_Type1 = b; }
        public RequireComponent(Type a, Type b, Type c) { m_Type0 = a; m_Type1 = b; m_Type2 = c; }
    }
}
