// Stand-in for UnityEngine.Events (Unity engine): UnityAction delegates and UnityEvent with
// runtime listeners and persistent ones (set in the editor: here by a bundle listing, see
// AssetBundle.cs), which are called first.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public delegate void UnityAction<T0>(T0 arg0);

    public enum UnityEventCallState
    {
        Off = 0,
        RuntimeOnly = 2,
    }

    /// <summary>
    /// The persistent-listener part of an event: a method of a target object, by name, that the
    /// editor stored with the event (here a bundle listing); copies of the object keep them, pointed
    /// at the copied target.
    /// </summary>
    public abstract class UnityEventBase
    {
        private sealed class PersistentCall
        {
            public Object target;
            public string method;
            public object argument;
            public UnityEventCallState state = UnityEventCallState.RuntimeOnly;
        }

        private readonly List<PersistentCall> m_PersistentCalls = new List<PersistentCall>();

        public int GetPersistentEventCount()
        {
            return m_PersistentCalls.Count;
        }

        public void SetPersistentListenerState(int index, UnityEventCallState state)
        {
            if (index < 0 || index >= m_PersistentCalls.Count)
            {
                throw new ArgumentOutOfRangeException(nameof(index), "The event has no persistent listener " + index + ".");
            }
            m_PersistentCalls[index].state = state;
        }

        /// <summary>A call of method on target; with an argument, the method taking that constant
        /// instead of the event's own.</summary>
        internal void AddPersistentListener(Object target, string method, object argument = null)
        {
            m_PersistentCalls.Add(new PersistentCall { target = target, method = method, argument = argument });
        }

        /// <summary>Gives this event the persistent listeners of source, with targets mapped.</summary>
        internal void CopyPersistentListeners(UnityEventBase source, Func<Object, Object> map)
        {
            foreach (PersistentCall call in source.m_PersistentCalls)
            {
                m_PersistentCalls.Add(new PersistentCall { target = map(call.target), method = call.method, argument = call.argument, state = call.state });
            }
        }

        /// <summary>Calls the persistent listeners that are on and whose target is alive: the
        /// method taking the event's argument (or the call's constant), else the one taking none.</summary>
        protected void InvokePersistent(object[] eventArgs)
        {
            foreach (PersistentCall call in m_PersistentCalls.ToArray())
            {
                if (call.state == UnityEventCallState.Off || call.target == null)
                {
                    continue;
                }
                object[] args = call.argument != null ? new[] { call.argument } : eventArgs;
                System.Reflection.MethodInfo method = null;
                foreach (System.Reflection.MethodInfo m in call.target.GetType().GetMethods(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic))
                {
                    int count = m.GetParameters().Length;
                    if (m.Name == call.method && (count == args.Length || (count == 0 && method == null)))
                    {
                        method = m;
                    }
                }
                if (method == null)
                {
                    throw new MissingMethodException(call.target.GetType().Name, call.method);
                }
                try
                {
                    method.Invoke(call.target, method.GetParameters().Length == 0 ? null : args);
                }
                catch (System.Reflection.TargetInvocationException e)
                {
                    System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw();
                }
            }
        }
    }

    /// <summary>
    /// A list of zero-argument listeners called in the order they were added.
    /// </summary>
    public class UnityEvent : UnityEventBase
    {
        private readonly List<UnityAction> m_Calls = new List<UnityAction>();

        public void AddListener(UnityAction call)
        {
            m_Calls.Add(call);
        }

        /// <summary>
        /// Removes every registration of the same delegate (same method and target).
        /// </summary>
        public void RemoveListener(UnityAction call)
        {
            m_Calls.RemoveAll(c => c == call);
        }

        public void RemoveAllListeners()
        {
            m_Calls.Clear();
        }

        /// <summary>
        /// Calls the listeners registered when Invoke starts; ones added or removed meanwhile
        /// take effect on the next Invoke.
        /// </summary>
        public void Invoke()
        {
            InvokePersistent(new object[0]);
            foreach (UnityAction call in m_Calls.ToArray())
            {
                call();
            }
        }
    }

    /// <summary>
    /// A list of one-argument listeners called in the order they were added.
    /// </summary>
    public class UnityEvent<T0> : UnityEventBase
    {
        private readonly List<UnityAction<T0>> m_Calls = new List<UnityAction<T0>>();

        public void AddListener(UnityAction<T0> call)
        {
            m_Calls.Add(call);
        }

        public void RemoveListener(UnityAction<T0> call)
        {
            m_Calls.RemoveAll(c => c == call);
        }

        public void RemoveAllListeners()
        {
            m_Calls.Clear();
        }

        public void Invoke(T0 arg0)
        {
            InvokePersistent(new object[] { arg0 });
            foreach (UnityAction<T0> call in m_Calls.ToArray())
            {
                call(arg0);
            }
        }
    }
}
