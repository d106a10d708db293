using System;
using System.Collections.Concurrent;
using System.Threading;

namespace RalleNor.Host
{
    /// <summary>
    /// The phone's main thread: runs a tap and every continuation it posts, until the handlers it
    /// started (the app's async void handlers) have all finished.
    /// </summary>
    class MainThread : SynchronizationContext
    {
        static readonly TimeSpan Patience = TimeSpan.FromSeconds(30);

        readonly BlockingCollection<Action> queue = new BlockingCollection<Action>();
        int running;

        public override void Post(SendOrPostCallback callback, object state) => queue.Add(() => callback(state));

        public override void OperationStarted() => Interlocked.Increment(ref running);

        public override void OperationCompleted()
        {
            Interlocked.Decrement(ref running);
            queue.Add(() => { });
        }

        public void Run(Action action)
        {
            var previous = Current;
            SetSynchronizationContext(this);
            try
            {
                action();
                while (Volatile.Read(ref running) > 0 || queue.Count > 0)
                {
                    if (!queue.TryTake(out var next, Patience))
                        throw new TimeoutException("a tap's handler did not finish");
                    next();
                }
            }
            finally
            {
                SetSynchronizationContext(previous);
            }
        }
    }
}
