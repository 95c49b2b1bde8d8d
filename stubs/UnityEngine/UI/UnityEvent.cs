// Stand-in for UnityEngine.Events (Unity engine): UnityAction delegates and UnityEvent with
// runtime listeners only (persistent, inspector-set listeners are not kept).
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public delegate void UnityAction<T0>(T0 arg0);

    public enum UnityEventCallState
    {
        Off = 0,
        EditorAndRuntime = 1,
        RuntimeOnly = 2,
    }

    /// <summary>
    /// The persistent-listener part of an event. Persistent listeners come from the editor, which
    /// is not part of the stand-in, so an event has none.
    /// </summary>
    public abstract class UnityEventBase
    {
        public int GetPersistentEventCount()
        {
            return 0;
        }

        public void SetPersistentListenerState(int index, UnityEventCallState state)
        {
            throw new ArgumentOutOfRangeException(nameof(index), "The event has no persistent listener " + index + ".");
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
            foreach (UnityAction<T0> call in m_Calls.ToArray())
            {
                call(arg0);
            }
        }
    }
}
