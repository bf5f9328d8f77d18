// Stand-in for the Unity engine (UnityEngine): objects, components and transforms, plain enough
// to let the game's scripts run. The engine's messages are sent by Engine.cs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool destroyed;

        // A destroyed object compares equal to null, as in the engine.
        public static bool operator ==(Object a, Object b)
        {
            bool aNull = a is null || a.destroyed, bNull = b is null || b.destroyed;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public override bool Equals(object other) { return ReferenceEquals(this, other); }
        public override int GetHashCode() { return base.GetHashCode(); }

        /// <summary>
        /// Only a GameObject reaches Engine.Destroy; a component gives null here, unlike Unity,
        /// which destroys just that component.
        /// </summary>
        public static void Destroy(Object obj) { Engine.Destroy(obj as GameObject); }

        /// <summary>Keeps the root object of a component or object through scene loads.</summary>
        public static void DontDestroyOnLoad(Object target)
        {
            var go = target as GameObject ?? (target as Component)?.gameObject;
            if (go != null)
                go.transform.root.gameObject.kept = true;
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            return Engine.Live().SelectMany(go => go.components).OfType<T>().FirstOrDefault();
        }

        public static T Instantiate<T>(T original) where T : Object { return Engine.Clone(original as GameObject) as T; }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool active = true, kept, asset;

        public Transform transform { get; private set; }

        /// <summary>Give typeof(RectTransform) to make a UI object.</summary>
        public GameObject(string name, params Type[] types)
        {
            this.name = name;
            transform = (Transform)Attach(types.Contains(typeof(RectTransform)) ? new RectTransform() : new Transform());
            Engine.objects.Add(this);
        }

        public bool activeInHierarchy
        {
            get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            if (active == value) return;
            active = value;
            // Deactivating tells the engine nothing, unlike Unity, which sends OnDisable to the
            // object's enabled scripts.
            if (value) Engine.Activate(this);
        }

        public T AddComponent<T>() where T : Component
        {
            var component = (T)Attach((T)Activator.CreateInstance(typeof(T), true));
            Engine.Added(component);
            return component;
        }

        Component Attach(Component component)
        {
            component.gameObject = this;
            component.name = name;
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }
        public T[] GetComponents<T>() { return components.OfType<T>().ToArray(); }

        /// <summary>The scene object of that name, active ones first; unlike the engine's, it
        /// finds an inactive one too, so the host can show it.</summary>
        public static GameObject Find(string name)
        {
            return Engine.objects.Where(go => Engine.InScene(go) && go.name == name).OrderBy(go => go.activeInHierarchy ? 0 : 1).FirstOrDefault();
        }

        public void SendMessage(string methodName, object value) { Engine.Send(this, methodName, value); }
    }

    public class Component : Object
    {
        internal bool awoken, started;
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
    }

    public class Behaviour : Component
    {
        public bool enabled { get; set; } = true;
    }

    public class MonoBehaviour : Behaviour
    {
        /// <summary>Runs the routine to its first yield at once, then once a frame as its waits allow.</summary>
        public void StartCoroutine(IEnumerator routine) { Engine.StartRoutine(new Engine.Routine { owner = this, body = routine }); }

        /// <summary>Calls the named method of this script after delay seconds of game time.</summary>
        public void Invoke(string methodName, float time)
        {
            Engine.routines.Add(new Engine.Routine { owner = this, invoke = methodName, timer = time });
        }

        public static void print(object message) { Debug.Log(message); }
    }

    public class ScriptableObject : Object { }

    public class Transform : Component
    {
        Transform m_Parent;
        readonly List<Transform> m_Children = new List<Transform>();

        public Vector3 localPosition { get; set; }
        public Quaternion localRotation { get; set; } = Quaternion.identity;
        public Vector3 localScale { get; set; } = Vector3.one;

        public Transform parent { get { return m_Parent; } }
        public Transform root { get { return m_Parent == null ? this : m_Parent.root; } }
        public int childCount { get { return m_Children.Count; } }
        public Transform GetChild(int index) { return m_Children[index]; }

        /// <summary>
        /// worldPositionStays is ignored and the local values are kept, so the world position moves
        /// with the new parent, unlike Unity, where true keeps the world position.
        /// </summary>
        public void SetParent(Transform parent, bool worldPositionStays)
        {
            m_Parent?.m_Children.Remove(this);
            m_Parent = parent;
            parent?.m_Children.Add(this);
        }

        Vector3 lossyScale { get { return m_Parent == null ? localScale : Vector3.Scale(m_Parent.lossyScale, localScale); } }

        public Vector3 position
        {
            get { return m_Parent == null ? localPosition : m_Parent.position + m_Parent.rotation * Vector3.Scale(m_Parent.lossyScale, localPosition); }
            set
            {
                if (m_Parent == null) { localPosition = value; return; }
                Vector3 local = Quaternion.Inverse(m_Parent.rotation) * (value - m_Parent.position);
                Vector3 scale = m_Parent.lossyScale;
                localPosition = new Vector3(local.x / scale.x, local.y / scale.y, local.z / scale.z);
            }
        }

        public Quaternion rotation
        {
            get { return m_Parent == null ? localRotation : m_Parent.rotation * localRotation; }
            set { localRotation = m_Parent == null ? value : Quaternion.Inverse(m_Parent.rotation) * value; }
        }

        public Vector3 forward { get { return rotation * Vector3.forward; } }
    }

    public class RectTransform : Transform
    {
        public Vector2 anchoredPosition { get; set; }
    }
}
