// Stand-in for the Unity engine's Component, Transform and MonoBehaviour.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Component : Object
    {
        internal GameObject m_gameObject;

        public GameObject gameObject
        {
            get { return m_gameObject; }
        }

        public Transform transform
        {
            get { return m_gameObject.transform; }
        }

        public override string name
        {
            get { return m_gameObject.name; }
            set { m_gameObject.name = value; }
        }

        public T GetComponent<T>()
        {
            return m_gameObject.GetComponent<T>();
        }

        public T GetComponentInChildren<T>()
        {
            return m_gameObject.GetComponentInChildren<T>();
        }

        public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
        {
            m_gameObject.SendMessage(methodName, value, options);
        }
    }

    public class Transform : Component, IEnumerable
    {
        internal readonly List<Transform> m_children = new List<Transform>();
        Transform m_parent;

        /// <summary>
        /// This is a plain field with no local space, so moving a parent never moves its children,
        /// unlike Unity.
        /// </summary>
        public Vector3 position;

        public Transform parent
        {
            get { return m_parent; }
            set { SetParent(value); }
        }

        public int childCount
        {
            get { return m_children.Count; }
        }

        public void SetParent(Transform newParent)
        {
            if (m_parent != null)
                m_parent.m_children.Remove(this);
            m_parent = newParent;
            if (newParent != null)
                newParent.m_children.Add(this);
            gameObject.SyncActivation();
        }

        /// <summary>Finds a child by name, or by a path of names such as "Bar/barElement4".</summary>
        public Transform Find(string path)
        {
            Transform current = this;
            foreach (string part in path.Split('/'))
            {
                current = current.m_children.Find(c => c.name == part);
                if (current == null)
                    return null;
            }
            return current;
        }

        public Transform FindChild(string path)
        {
            return Find(path);
        }

        /// <summary>
        /// This stub iterates a copy of the child list, so children added or removed during the
        /// loop don't change it. Unity's enumerator reads the live children by index.
        /// </summary>
        public IEnumerator GetEnumerator()
        {
            return m_children.ToArray().GetEnumerator();
        }
    }

    /// <summary>
    /// The engine calls Awake, OnEnable, Start, Update, OnDisable, OnDestroy and
    /// OnApplicationPause by name, whatever their access.
    /// </summary>
    public class MonoBehaviour : Component
    {
        internal bool m_awoken;
        internal bool m_enabled;
        internal bool m_started;

        internal void DoAwake()
        {
            if (m_awoken)
                return;
            m_awoken = true;
            Messages.Callback(this, "Awake");
        }

        /// <summary>The first step runs at once, up to its first yield.</summary>
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            var coroutine = new Coroutine(this, routine);
            if (coroutine.Step())
                PlayerLoop.s_coroutines.Add(coroutine);
            return coroutine;
        }

        public void StopAllCoroutines()
        {
            foreach (var coroutine in PlayerLoop.s_coroutines)
            {
                if (coroutine.m_owner == this)
                    coroutine.m_stopped = true;
            }
        }
    }
}
