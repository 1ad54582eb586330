// Stand-in for the Unity engine: the objects of a scene, their components and the messages the
// engine sends them. Only the members that the game's scripts call are here.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        string m_name;
        internal bool m_destroyed;

        public virtual string name
        {
            get { return m_name; }
            set { m_name = value; }
        }

        /// <summary>Destroys a GameObject with its children, or removes a component.</summary>
        public static void Destroy(Object obj)
        {
            if (obj == null)
                return;
            var go = obj as GameObject;
            if (go != null)
                go.DestroyTree(true);
            else if (obj is Component)
                ((Component)obj).gameObject.RemoveComponent((Component)obj);
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            foreach (var go in GameObject.s_all.ToArray())
            {
                if (!go.activeInHierarchy)
                    continue;
                var c = go.GetComponent<T>();
                if (c != null)
                    return c;
            }
            return null;
        }

        // The engine's == also treats a destroyed object as null.
        public static bool operator ==(Object a, Object b)
        {
            bool aNull = ReferenceEquals(a, null) || a.m_destroyed;
            bool bNull = ReferenceEquals(b, null) || b.m_destroyed;
            if (aNull || bNull)
                return aNull && bNull;
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        public override bool Equals(object other)
        {
            return ReferenceEquals(this, other);
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }
    }

    public enum SendMessageOptions
    {
        RequireReceiver,
        DontRequireReceiver
    }

    /// <summary>Finds and calls the methods the engine calls by name, whatever their access.</summary>
    internal static class Messages
    {
        const BindingFlags Flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
        static readonly Dictionary<(Type, string), MethodInfo> s_cache = new Dictionary<(Type, string), MethodInfo>();

        internal static MethodInfo Find(Type type, string method)
        {
            MethodInfo info;
            lock (s_cache)
            {
                if (s_cache.TryGetValue((type, method), out info))
                    return info;
                for (Type t = type; t != null && info == null; t = t.BaseType)
                    info = t.GetMethods(Flags | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(m => m.Name == method && m.GetParameters().Length <= 1);
                s_cache[(type, method)] = info;
            }
            return info;
        }

        /// <summary>Calls the method on the component; false when it has none.</summary>
        internal static bool Invoke(object target, string method, object arg)
        {
            MethodInfo info = Find(target.GetType(), method);
            if (info == null)
                return false;
            object[] args = info.GetParameters().Length == 0 ? null : new object[] { arg };
            try
            {
                info.Invoke(target, args);
            }
            catch (TargetInvocationException e)
            {
                System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw();
            }
            return true;
        }

        /// <summary>An engine callback: an exception is logged, as the engine does, and play goes on.</summary>
        internal static void Callback(object target, string method, object arg = null)
        {
            try
            {
                Invoke(target, method, arg);
            }
            catch (Exception e)
            {
                Debug.LogError(e.ToString());
            }
        }
    }
}
