// Stand-in for the Unity engine's player loop: frames, coroutines and the application pause.
// This is the one part that is not the engine's own API: the example and the tests drive it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading;

namespace UnityEngine
{
    public static class PlayerLoop
    {
        internal static readonly List<MonoBehaviour> s_behaviours = new List<MonoBehaviour>();
        internal static readonly List<Coroutine> s_coroutines = new List<Coroutine>();
        static readonly Stopwatch s_clock = Stopwatch.StartNew();

        internal static float Now
        {
            get { return (float)s_clock.Elapsed.TotalSeconds; }
        }

        /// <summary>One frame: Start for the behaviours enabled since the last one, then the coroutines.</summary>
        public static void Frame()
        {
            var pending = s_behaviours.ToArray();
            s_behaviours.Clear();
            foreach (var behaviour in pending)
            {
                if (behaviour.m_started || behaviour.m_destroyed || !behaviour.gameObject.activeInHierarchy)
                    continue;
                behaviour.m_started = true;
                Messages.Callback(behaviour, "Start");
            }

            foreach (var coroutine in s_coroutines.ToArray())
            {
                if (coroutine.m_owner == null || !coroutine.m_owner.gameObject.activeInHierarchy)
                    coroutine.m_stopped = true;
                if (!coroutine.m_stopped && coroutine.Ready && !coroutine.Step())
                    coroutine.m_stopped = true;
            }
            s_coroutines.RemoveAll(c => c.m_stopped);
        }

        /// <summary>Runs frames for the given number of seconds.</summary>
        public static void Run(float seconds)
        {
            float end = Now + seconds;
            do
            {
                Frame();
                Thread.Sleep(10);
            } while (Now < end);
        }

        /// <summary>Runs frames until the condition holds or the time is up; returns the condition.</summary>
        public static bool RunUntil(Func<bool> condition, float timeoutSeconds)
        {
            float end = Now + timeoutSeconds;
            while (!condition())
            {
                if (Now >= end)
                    return false;
                Frame();
                Thread.Sleep(10);
            }
            return true;
        }

        /// <summary>Delivers OnApplicationPause to every behaviour that has awoken.</summary>
        public static void Pause(bool paused)
        {
            foreach (var go in GameObject.s_all.ToArray())
            {
                foreach (var behaviour in go.Components.OfType<MonoBehaviour>())
                {
                    if (behaviour.m_awoken)
                        Messages.Callback(behaviour, "OnApplicationPause", paused);
                }
            }
        }

        /// <summary>Destroys every object of the scene, as loading a new scene does.</summary>
        public static void Reset()
        {
            foreach (var go in GameObject.s_all.ToArray())
            {
                if (go.transform.parent == null)
                    Object.Destroy(go);
            }
            s_coroutines.Clear();
            s_behaviours.Clear();
        }
    }

    public sealed class Coroutine
    {
        internal readonly MonoBehaviour m_owner;
        readonly IEnumerator m_routine;
        internal bool m_stopped;
        object m_wait;
        float m_wakeTime;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            m_owner = owner;
            m_routine = routine;
        }

        internal bool Ready
        {
            get
            {
                var custom = m_wait as CustomYieldInstruction;
                if (custom != null)
                    return !custom.keepWaiting;
                return PlayerLoop.Now >= m_wakeTime;
            }
        }

        /// <summary>Runs the routine to its next yield; false once it has ended.</summary>
        internal bool Step()
        {
            try
            {
                if (!m_routine.MoveNext())
                    return false;
            }
            catch (Exception e)
            {
                Debug.LogError(e.ToString());
                return false;
            }
            m_wait = m_routine.Current;
            var seconds = m_wait as WaitForSeconds;
            m_wakeTime = seconds != null ? PlayerLoop.Now + seconds.m_seconds : 0f;
            return true;
        }
    }

    public class YieldInstruction
    {
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float m_seconds;

        public WaitForSeconds(float seconds)
        {
            m_seconds = seconds;
        }
    }

    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }

        public object Current
        {
            get { return null; }
        }

        public bool MoveNext()
        {
            return keepWaiting;
        }

        public void Reset()
        {
        }
    }
}
