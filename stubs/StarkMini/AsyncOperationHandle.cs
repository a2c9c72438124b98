// Stand-in for Addressables' UnityEngine.ResourceManagement.AsyncOperations (AsyncOperationHandle, AsyncOperationHandle<T>, AsyncOperationStatus),
// as handed out by the StarkMini loader; a handle can be awaited (Task) or yielded in a coroutine.
using System;
using System.Collections;
using System.Threading.Tasks;

namespace UnityEngine.ResourceManagement.AsyncOperations
{
    public enum AsyncOperationStatus
    {
        None,
        Succeeded,
        Failed,
    }

    // The state shared by the handles of one load.
    internal abstract class AsyncOp
    {
        public AsyncOperationStatus Status = AsyncOperationStatus.None;
        public abstract bool IsDone { get; }
        public abstract float PercentComplete { get; }
        public abstract Task<object> ObjectTask { get; }
    }

    internal class AsyncOp<T> : AsyncOp
    {
        private readonly TaskCompletionSource<T> mDone = new TaskCompletionSource<T>();
        private readonly Func<float> mProgress;
        private Task<object> mObjectTask;

        public T Result;

        // progress: how far an unfinished load has come (0..1); null when there is no partial progress to tell.
        public AsyncOp(Func<float> progress = null)
        {
            mProgress = progress;
        }

        public Task<T> Task { get { return mDone.Task; } }

        public override bool IsDone { get { return mDone.Task.IsCompleted; } }

        public override float PercentComplete
        {
            get { return IsDone ? 1f : (mProgress != null ? mProgress() : 0f); }
        }

        public override Task<object> ObjectTask
        {
            get
            {
                if (mObjectTask == null)
                {
                    mObjectTask = mDone.Task.ContinueWith(t => (object)t.Result, TaskContinuationOptions.ExecuteSynchronously);
                }
                return mObjectTask;
            }
        }

        public void Complete(T result, bool succeeded)
        {
            Result = result;
            Status = succeeded ? AsyncOperationStatus.Succeeded : AsyncOperationStatus.Failed;
            mDone.TrySetResult(result);
        }
    }

    public struct AsyncOperationHandle<T> : IEnumerator
    {
        private readonly AsyncOp<T> mOp;

        internal AsyncOperationHandle(AsyncOp<T> op)
        {
            mOp = op;
        }

        public bool IsValid() { return mOp != null; }

        public Task<T> Task { get { return mOp.Task; } }
        public AsyncOperationStatus Status { get { return mOp.Status; } }
        public T Result { get { return mOp.Result; } }
        public float PercentComplete { get { return mOp.PercentComplete; } }

        public static implicit operator AsyncOperationHandle(AsyncOperationHandle<T> handle)
        {
            return new AsyncOperationHandle(handle.mOp);
        }

        // Yielded in a coroutine: waits until the load is done.
        object IEnumerator.Current { get { return null; } }
        bool IEnumerator.MoveNext() { return mOp != null && !mOp.IsDone; }
        void IEnumerator.Reset() { }
    }

    public struct AsyncOperationHandle : IEnumerator
    {
        private readonly AsyncOp mOp;

        internal AsyncOperationHandle(AsyncOp op)
        {
            mOp = op;
        }

        public Task<object> Task { get { return mOp.ObjectTask; } }
        public float PercentComplete { get { return mOp == null ? 0f : mOp.PercentComplete; } }

        object IEnumerator.Current { get { return null; } }
        bool IEnumerator.MoveNext() { return mOp != null && !mOp.IsDone; }
        void IEnumerator.Reset() { }
    }
}
