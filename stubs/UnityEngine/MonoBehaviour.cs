// A plain stand-in for the Unity engine (not on these machines): scripts, their event methods and
// coroutines, with just the members that src/ calls.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        private static readonly Dictionary<(Type, string), MethodInfo> s_Methods = new Dictionary<(Type, string), MethodInfo>();
        private bool m_Awoken, m_Live;
        internal bool started;

        /// <summary>Whether OnEnable has run and OnDisable not since: Start, FixedUpdate and Update run only then.</summary>
        internal bool live { get { return m_Live; } }

        /// <summary>Runs Awake on the first activation, then OnEnable or OnDisable when that changes.</summary>
        internal void Refresh()
        {
            if (!destroyed && gameObject.activeInHierarchy && !m_Awoken)
            {
                m_Awoken = true;
                Send("Awake");
            }
            bool shouldLive = m_Awoken && !destroyed && isActiveAndEnabled;
            if (shouldLive != m_Live)
            {
                m_Live = shouldLive;
                Send(m_Live ? "OnEnable" : "OnDisable");
            }
            if (destroyed && m_Awoken)
                Send("OnDestroy");
        }

        /// <summary>Calls the event method of that name, private too, if the script has one.</summary>
        internal void Send(string method)
        {
            var key = (GetType(), method);
            if (!s_Methods.TryGetValue(key, out var m))
                s_Methods[key] = m = GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
            m?.Invoke(this, BindingFlags.DoNotWrapExceptions, null, null, null);
        }

        /// <summary>Runs the routine at once up to its first yield.</summary>
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            var c = new Coroutine { owner = this, routine = routine };
            Engine.coroutines.Add(c);
            c.Step();
            return c;
        }

        public void StopCoroutine(Coroutine routine) { Engine.coroutines.Remove(routine); }

        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            var m = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            StartCoroutine(Repeat(m, time, repeatRate));
        }

        private IEnumerator Repeat(MethodInfo m, float time, float repeatRate)
        {
            if (time > 0)
                yield return new WaitForSeconds(time);
            while (true)
            {
                m.Invoke(this, BindingFlags.DoNotWrapExceptions, null, null, null);
                yield return new WaitForSeconds(repeatRate);
            }
        }

        public static void print(object message) { Debug.Log(message); }
    }

    public sealed class Coroutine
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal object wait;
        internal float due;
        internal int frame;

        internal void Step()
        {
            if (!routine.MoveNext())
            {
                Engine.coroutines.Remove(this);
                return;
            }
            wait = routine.Current;
            frame = Engine.frame;
            if (wait is WaitForSeconds w)
                due = Engine.time + w.seconds;
        }
    }

    public sealed class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class WaitForFixedUpdate { }
}
