// Stand-in for UnityEngine's object model (Object, GameObject, Component, Behaviour, MonoBehaviour,
// Transform): plain geometry, messages found by reflection and run by Host. Nothing is drawn.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        string m_name = string.Empty;
        internal bool destroyed;

        public virtual string name { get { return m_name; } set { m_name = value; } }

        public static implicit operator bool(Object o) { return !ReferenceEquals(o, null) && !o.destroyed; }
        public static bool operator ==(Object a, Object b)
        {
            bool an = !a, bn = !b;
            return an || bn ? an && bn : ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public override bool Equals(object o) { return o is Object u ? this == u : o == null && !this; }
        public override int GetHashCode() { return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this); }

        public static T Instantiate<T>(T original) where T : Object { return Host.Clone(original); }
        public static void Destroy(Object obj, float t = 0) { Host.Destroy(obj, t); }
        /// <summary>
        /// Any object's root gets kept here, while Unity keeps only root objects and just warns
        /// when given a child.
        /// </summary>
        public static void DontDestroyOnLoad(Object obj) { Host.Root(obj).kept = true; }
        public static T FindObjectOfType<T>() where T : Object
        {
            return Host.all.Where(g => g.activeInHierarchy).SelectMany(g => g.comps).OfType<T>().FirstOrDefault();
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> comps = new List<Component>();
        internal bool m_active = true, kept;
        public string tag = "Untagged";
        public Transform transform { get; private set; }

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { m_go = this };
            comps.Add(transform);
            Host.all.Add(this);
        }

        public bool activeSelf { get { return m_active; } }
        public bool activeInHierarchy { get { return m_active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

        public void SetActive(bool value)
        {
            if (m_active == value) return;
            bool was = activeInHierarchy;
            m_active = value;
            Host.ActiveChanged(this, was);
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
        public Component AddComponent(Type type)
        {
            Component c = (Component)Activator.CreateInstance(type, true);
            c.m_go = this;
            comps.Add(c);
            Host.InitSerialized(c);
            if (!Host.building && activeInHierarchy) Host.AwakeTree(this);
            return c;
        }

        public T GetComponent<T>() { return comps.OfType<T>().FirstOrDefault(); }
        public T[] GetComponents<T>() { return comps.OfType<T>().ToArray(); }
        public T GetComponentInChildren<T>()
        {
            if (!activeInHierarchy) return default(T);
            T t = GetComponent<T>();
            if (t != null) return t;
            foreach (Transform c in transform.children)
            {
                t = c.gameObject.GetComponentInChildren<T>();
                if (t != null) return t;
            }
            return default(T);
        }

        /// <summary>
        /// Nothing is logged when no script has the method, unlike Unity's default, which requires
        /// a receiver and logs an error.
        /// </summary>
        public void SendMessage(string methodName, object value = null)
        {
            foreach (MonoBehaviour mb in comps.OfType<MonoBehaviour>().ToArray()) Host.Call(mb, methodName, value);
        }

        /// <summary>
        /// Only the whole name matches here, while Unity also accepts a slash-separated path.
        /// </summary>
        public static GameObject Find(string name) { return Host.all.FirstOrDefault(g => g.activeInHierarchy && g.name == name); }
    }

    public class Component : Object
    {
        internal GameObject m_go;
        public GameObject gameObject { get { return m_go; } }
        public Transform transform { get { return m_go.transform; } }
        public string tag { get { return m_go.tag; } set { m_go.tag = value; } }
        public override string name { get { return m_go.name; } set { m_go.name = value; } }
        public T GetComponent<T>() { return m_go.GetComponent<T>(); }
        public T[] GetComponents<T>() { return m_go.GetComponents<T>(); }
        public void SendMessage(string methodName, object value = null) { m_go.SendMessage(methodName, value); }
    }

    public class Behaviour : Component
    {
        /// <summary>
        /// Setting the flag here sends no OnEnable or OnDisable, unlike Unity.
        /// </summary>
        public bool enabled { get; set; } = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        public static void print(object message) { Debug.Log(message); }

        public Coroutine StartCoroutine(IEnumerator routine) { return Host.StartCoroutine(this, routine); }
        public void StopCoroutine(IEnumerator routine) { Host.coroutines.RemoveAll(c => c.owner == this && c.root == routine); }
        public void StopCoroutine(Coroutine routine) { Host.coroutines.Remove(routine); }
        public void StopAllCoroutines() { Host.coroutines.RemoveAll(c => c.owner == this); }
        public void Invoke(string methodName, float time) { Host.invokes.Add(new Host.Pending { mb = this, method = methodName, due = Time.time + time }); }
        public void CancelInvoke(string methodName) { Host.invokes.RemoveAll(i => i.mb == this && i.method == methodName); }
    }

    public class Transform : Component
    {
        Transform m_parent;
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Vector3 localScale = Vector3.one;
        public Quaternion localRotation = Quaternion.identity;

        /// <summary>
        /// Only the world position is kept on reparenting here, while Unity also keeps world
        /// rotation and scale.
        /// </summary>
        public Transform parent
        {
            get { return m_parent; }
            set
            {
                Vector3 world = position;
                bool was = gameObject.activeInHierarchy;
                SetParentRaw(value);
                position = world;
                Host.ActiveChanged(gameObject, was);
            }
        }

        internal void SetParentRaw(Transform value)
        {
            if (m_parent != null) m_parent.children.Remove(this);
            m_parent = value;
            if (value != null) value.children.Add(this);
        }

        public Vector3 lossyScale { get { return m_parent == null ? localScale : Vector3.Scale(m_parent.lossyScale, localScale); } }

        public Vector3 position
        {
            // The parent's rotation is ignored here, while Unity's world position applies it.
            get { return m_parent == null ? localPosition : m_parent.position + Vector3.Scale(m_parent.lossyScale, localPosition); }
            set
            {
                if (m_parent == null) { localPosition = value; return; }
                Vector3 d = value - m_parent.position, s = m_parent.lossyScale;
                localPosition = new Vector3(s.x == 0 ? 0 : d.x / s.x, s.y == 0 ? 0 : d.y / s.y, s.z == 0 ? 0 : d.z / s.z);
            }
        }

        public Quaternion rotation
        {
            get { return m_parent == null ? localRotation : m_parent.rotation * localRotation; }
            set { localRotation = m_parent == null ? value : Quaternion.Inverse(m_parent.rotation) * value; }
        }

        public void Rotate(Vector3 eulers) { localRotation = localRotation * Quaternion.Euler(eulers); }

        public Transform Find(string path)
        {
            Transform t = this;
            foreach (string part in path.Split('/'))
            {
                t = t.children.FirstOrDefault(c => c.name == part);
                if (t == null) return null;
            }
            return t;
        }
    }
}
