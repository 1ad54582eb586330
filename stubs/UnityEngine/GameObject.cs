// Stand-in for the Unity engine's GameObject: components, activation and messages.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal static readonly List<GameObject> s_all = new List<GameObject>();

        readonly List<Component> m_components = new List<Component>();
        bool m_activeSelf = true;

        public string tag = "Untagged";

        public GameObject(string name)
        {
            this.name = name;
            var t = new Transform();
            t.m_gameObject = this;
            m_components.Add(t);
            s_all.Add(this);
        }

        public Transform transform
        {
            get { return (Transform)m_components[0]; }
        }

        public GameObject gameObject
        {
            get { return this; }
        }

        public bool activeSelf
        {
            get { return m_activeSelf; }
        }

        public bool activeInHierarchy
        {
            get
            {
                if (m_destroyed || !m_activeSelf)
                    return false;
                Transform parent = transform.parent;
                return parent == null || parent.gameObject.activeInHierarchy;
            }
        }

        /// <summary>Awake runs at once on an active object, or at its first activation; then OnEnable.</summary>
        public T AddComponent<T>() where T : Component
        {
            var component = Activator.CreateInstance<T>();
            component.m_gameObject = this;
            m_components.Add(component);
            SyncActivation();
            return component;
        }

        public T GetComponent<T>()
        {
            return m_components.OfType<T>().FirstOrDefault();
        }

        public T[] GetComponents<T>()
        {
            return m_components.OfType<T>().ToArray();
        }

        /// <summary>Depth first over this object and its active children.</summary>
        public T GetComponentInChildren<T>()
        {
            if (!activeInHierarchy)
                return default(T);
            T found = GetComponent<T>();
            if (found != null)
                return found;
            foreach (Transform child in transform.m_children)
            {
                found = child.gameObject.GetComponentInChildren<T>();
                if (found != null)
                    return found;
            }
            return default(T);
        }

        internal IEnumerable<Component> Components
        {
            get { return m_components.ToArray(); }
        }

        public void SetActive(bool value)
        {
            if (m_activeSelf == value)
                return;
            m_activeSelf = value;
            SyncActivation();
        }

        /// <summary>
        /// Brings each behaviour of this tree in line with its object's activity: Awake and
        /// OnEnable on becoming active, OnDisable (and its coroutines stopped) on becoming inactive.
        /// </summary>
        internal void SyncActivation()
        {
            foreach (var behaviour in m_components.OfType<MonoBehaviour>().ToArray())
            {
                if (activeInHierarchy && !behaviour.m_enabled)
                {
                    behaviour.DoAwake();
                    if (!activeInHierarchy || behaviour.m_enabled || behaviour.m_destroyed)
                        continue;
                    behaviour.m_enabled = true;
                    PlayerLoop.s_behaviours.Add(behaviour);
                    Messages.Callback(behaviour, "OnEnable");
                }
                else if (!activeInHierarchy && behaviour.m_enabled)
                {
                    behaviour.m_enabled = false;
                    behaviour.StopAllCoroutines();
                    Messages.Callback(behaviour, "OnDisable");
                }
            }
            foreach (Transform child in transform.m_children.ToArray())
                child.gameObject.SyncActivation();
        }

        public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
        {
            Received(Deliver(methodName, value), "SendMessage", methodName, options);
        }

        /// <summary>Sends the message to this object and then to each of its parents.</summary>
        public void SendMessageUpwards(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
        {
            bool received = false;
            for (Transform t = transform; t != null; t = t.parent)
                received |= t.gameObject.Deliver(methodName, value);
            Received(received, "SendMessageUpwards", methodName, options);
        }

        /// <summary>Sends the message to this object and every object under it.</summary>
        public void BroadcastMessage(string methodName, object parameter = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
        {
            Received(Broadcast(methodName, parameter), "BroadcastMessage", methodName, options);
        }

        bool Broadcast(string methodName, object parameter)
        {
            bool received = Deliver(methodName, parameter);
            foreach (Transform child in transform.m_children.ToArray())
                received |= child.gameObject.Broadcast(methodName, parameter);
            return received;
        }

        /// <summary>Calls the method on each component of this object that has it; false when none has.</summary>
        bool Deliver(string methodName, object value)
        {
            bool received = false;
            foreach (var component in Components)
                received |= Messages.Invoke(component, methodName, value);
            return received;
        }

        static void Received(bool received, string call, string methodName, SendMessageOptions options)
        {
            if (!received && options == SendMessageOptions.RequireReceiver)
                Debug.LogError(call + " " + methodName + " has no receiver!");
        }

        /// <summary>
        /// A tag that was never defined gives null in this stub, whereas Unity throws a
        /// UnityException for it.
        /// </summary>
        public static GameObject FindGameObjectWithTag(string tag)
        {
            foreach (var go in s_all)
            {
                if (go.tag == tag && go.activeInHierarchy)
                    return go;
            }
            return null;
        }

        public static GameObject Find(string name)
        {
            // The whole name is compared here, so a name holding slashes never finds a child,
            // whereas Unity reads such a name as a path through the hierarchy.
            return s_all.FirstOrDefault(go => go.name == name && go.activeInHierarchy);
        }

        internal void RemoveComponent(Component component)
        {
            var behaviour = component as MonoBehaviour;
            if (behaviour != null)
            {
                behaviour.StopAllCoroutines();
                if (behaviour.m_enabled)
                    Messages.Callback(behaviour, "OnDisable");
                behaviour.m_enabled = false;
                if (behaviour.m_awoken)
                    Messages.Callback(behaviour, "OnDestroy");
            }
            component.m_destroyed = true;
            m_components.Remove(component);
        }

        /// <summary>
        /// Destroy reaches this at once in this stub, so OnDisable and OnDestroy run inside the
        /// call and == sees the object as null right after it; Unity delays the destruction to the
        /// end of the current frame.
        /// </summary>
        internal void DestroyTree(bool detach)
        {
            if (m_destroyed)
                return;
            foreach (Transform child in transform.m_children.ToArray())
                child.gameObject.DestroyTree(false);
            foreach (var component in m_components.OfType<MonoBehaviour>().ToArray())
                RemoveComponent(component);
            if (detach)
                transform.SetParent(null);
            m_destroyed = true;
            transform.m_destroyed = true;
            s_all.Remove(this);
        }
    }
}
