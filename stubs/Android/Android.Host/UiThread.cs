// Part of the Android host stand-in: the UI thread's message queue
using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.Threading;

namespace Android.Host
{
    /// <summary>
    /// The UI thread's SynchronizationContext: posts from any thread are queued and run by the
    /// device on the UI thread; async void operations are counted so Wait knows when work is done.
    /// </summary>
    public sealed class UiThread : SynchronizationContext
    {
        private readonly BlockingCollection<(SendOrPostCallback, object)> _queue = new BlockingCollection<(SendOrPostCallback, object)>();
        private int _operations;

        internal UiThread()
        {
            Thread = Thread.CurrentThread;
        }

        public Thread Thread { get; }

        public bool IsCurrent => Thread.CurrentThread == Thread;

        public override void Post(SendOrPostCallback d, object state) => _queue.Add((d, state));

        public override void OperationStarted() => Interlocked.Increment(ref _operations);

        public override void OperationCompleted() => Interlocked.Decrement(ref _operations);

        public override SynchronizationContext CreateCopy() => this;

        /// <summary>
        /// Runs everything queued so far, and what that queues in turn.
        /// </summary>
        public void Pump()
        {
            while (RunOne(0))
            {
            }
        }

        /// <summary>
        /// Runs queued work until no async operation is pending and nothing has been posted for
        /// the quiet time (background work still under way), or until the timeout.
        /// </summary>
        public bool WaitIdle(TimeSpan timeout, TimeSpan quiet)
        {
            var total = Stopwatch.StartNew();
            var calm = Stopwatch.StartNew();
            while (total.Elapsed < timeout)
            {
                if (RunOne(20) || Volatile.Read(ref _operations) > 0)
                {
                    calm.Restart();
                }
                else if (calm.Elapsed >= quiet)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Runs the next queued item, waiting for one up to the given time; false if none came.
        /// </summary>
        public bool RunOne(int millisecondsTimeout)
        {
            if (!_queue.TryTake(out var item, millisecondsTimeout))
            {
                return false;
            }
            item.Item1(item.Item2);
            return true;
        }
    }
}
