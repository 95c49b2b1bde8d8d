// Stand-in for the Unity engine's coroutine types (UnityEngine.Coroutine, YieldInstruction,
// WaitForSeconds, WaitForEndOfFrame, CustomYieldInstruction, AsyncOperation): the values a
// coroutine yields to wait; Engine resumes it when the wait is over.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class YieldInstruction
    {
    }

    /// <summary>A running coroutine: a stack of enumerators (nested IEnumerators run inside it)
    /// and what it waits for.</summary>
    public sealed class Coroutine : YieldInstruction
    {
        internal readonly MonoBehaviour owner;
        internal readonly IEnumerator routine;
        internal readonly string methodName;
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal object waitFor;
        internal float resumeTime;
        internal int stepFrame;
        internal bool done;
        internal readonly List<Coroutine> waiters = new List<Coroutine>();

        internal Coroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
        {
            this.owner = owner;
            this.routine = routine;
            this.methodName = methodName;
            stack.Push(routine);
        }
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction
    {
    }

    /// <summary>Keeps a coroutine waiting while keepWaiting is true.</summary>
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

    /// <summary>Keeps a coroutine waiting until isDone.</summary>
    public class AsyncOperation : YieldInstruction
    {
        private Func<bool> isDoneCheck;

        internal AsyncOperation(Func<bool> isDoneCheck)
        {
            this.isDoneCheck = isDoneCheck;
        }

        public bool isDone
        {
            get { return isDoneCheck(); }
        }

        public float progress
        {
            get { return isDone ? 1f : 0f; }
        }
    }
}
