// Stand-in for Unity's UnitySynchronizationContext: the main thread's context. What is posted to it (the continuations of the
// game's async methods, the exception of an async void method) runs on the main loop, once a frame; an exception is logged.
using System;
using System.Collections.Concurrent;
using System.Threading;

namespace UnityEngine
{
    internal sealed class UnitySynchronizationContext : SynchronizationContext
    {
        readonly ConcurrentQueue<(SendOrPostCallback callback, object state)> mPosts = new ConcurrentQueue<(SendOrPostCallback, object)>();

        public override void Post(SendOrPostCallback d, object state)
        {
            mPosts.Enqueue((d, state));
        }

        // Runs what was posted before this call; what these post runs in the next frame.
        internal void Exec()
        {
            for (int n = mPosts.Count; n > 0 && mPosts.TryDequeue(out var post); n--)
            {
                try
                {
                    post.callback(post.state);
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                }
            }
        }
    }
}
