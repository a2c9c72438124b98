// Stand-in for Unity's coroutines and yield instructions: Coroutine, WaitForSeconds(Realtime), WaitForEndOfFrame, CustomYieldInstruction, AsyncOperation.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float mSeconds;
        public WaitForSeconds(float seconds) { mSeconds = seconds; }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction { }

    // Yielded as a nested enumerator: the coroutine waits while keepWaiting is true.
    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }
        public object Current { get { return null; } }
        public bool MoveNext() { return keepWaiting; }
        public virtual void Reset() { }
    }

    // The wait starts when a coroutine first asks; once over it resets, so the same instance can be yielded again.
    public class WaitForSecondsRealtime : CustomYieldInstruction
    {
        readonly float mTime;
        float mUntil = -1f;
        public WaitForSecondsRealtime(float time) { mTime = time; }
        public override bool keepWaiting
        {
            get
            {
                if (mUntil < 0f)
                    mUntil = Time.realtimeSinceStartup + mTime;
                if (Time.realtimeSinceStartup < mUntil)
                    return true;
                mUntil = -1f;
                return false;
            }
        }
    }

    // A long job; the coroutine that yields it waits until isDone. Other stand-ins derive from it and call SetDone.
    public class AsyncOperation : YieldInstruction
    {
        bool mDone;

        public virtual bool isDone { get { return mDone; } }
        public virtual float progress { get { return mDone ? 1f : 0f; } }

        public event Action<AsyncOperation> completed
        {
            add
            {
                if (isDone) value(this);
                else mCompleted += value;
            }
            remove { mCompleted -= value; }
        }
        Action<AsyncOperation> mCompleted;

        protected internal void SetDone()
        {
            if (mDone)
                return;
            mDone = true;
            Action<AsyncOperation> c = mCompleted;
            mCompleted = null;
            c?.Invoke(this);
        }
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal bool done;
        internal object waitFor;      // the value the top enumerator yielded
        internal float resumeTime;    // for WaitForSeconds
        internal int yieldFrame;      // frame of the last step
        internal Coroutine() { }
    }

    // Runs the coroutines of all behaviours, in the phases EngineHost.Frame calls.
    internal static class Coroutines
    {
        static readonly List<Coroutine> sAll = new List<Coroutine>();

        internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine)
        {
            var co = new Coroutine { owner = owner };
            co.stack.Push(routine);
            sAll.Add(co);
            Step(co);
            return co;
        }

        internal static void Stop(MonoBehaviour owner, Coroutine co)
        {
            foreach (Coroutine c in sAll)
                if (c.owner == (object)owner && c == co)
                    c.done = true;
        }

        internal static void StopAll(MonoBehaviour owner)
        {
            foreach (Coroutine c in sAll)
                if (c.owner == (object)owner)
                    c.done = true;
        }

        // Advances the coroutine until it yields something that has to wait.
        static void Step(Coroutine co)
        {
            for (int guard = 0; !co.done; guard++)
            {
                if (guard > 10000)
                {
                    // nested enumerators that end at once, again and again: go on next frame rather than hang
                    co.waitFor = null;
                    co.yieldFrame = Time.frameCount;
                    return;
                }
                IEnumerator top = co.stack.Peek();
                bool moved;
                try
                {
                    moved = top.MoveNext();
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                    co.done = true;
                    return;
                }
                if (!moved)
                {
                    co.stack.Pop();
                    if (co.stack.Count == 0)
                        co.done = true;
                    continue;
                }
                object y = top.Current;
                co.yieldFrame = Time.frameCount;
                co.waitFor = y;
                if (y is WaitForSeconds w)
                    co.resumeTime = Time.time + w.mSeconds;
                if (y is IEnumerator nested)
                {
                    co.waitFor = null;
                    co.stack.Push(nested);
                    continue;
                }
                return;
            }
        }

        static bool Ready(Coroutine co, bool endOfFrame)
        {
            object w = co.waitFor;
            if (w is WaitForEndOfFrame)
                return endOfFrame;
            if (endOfFrame)
                return false;
            if (w is WaitForSeconds)
                return Time.time >= co.resumeTime;
            if (w is Coroutine other)
                return other.done;
            if (w is AsyncOperation op)
                return op.isDone;
            return co.yieldFrame < Time.frameCount;
        }

        // Called after Update (endOfFrame false) and after LateUpdate (endOfFrame true).
        internal static void Run(bool endOfFrame)
        {
            foreach (Coroutine co in sAll.ToArray())
            {
                if (co.done)
                    continue;
                if (co.owner == null || !co.owner.gameObject.isLive)
                {
                    co.done = true;
                    continue;
                }
                if (Ready(co, endOfFrame))
                    Step(co);
            }
            sAll.RemoveAll(c => c.done);
        }
    }
}
