// Stand-in for Android's main thread (Looper/MessageQueue): one queue of work that the Device pumps
// until idle. Android.OS.Handler, Activity.RunOnUiThread and async continuations (through the
// SynchronizationContext installed while pumping) all post here.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Threading;

namespace StandIn
{
    /// <summary>
    /// The main thread's queue of work.
    /// </summary>
    public static class MainLoop
    {
        //fields
        private static readonly object gate = new object();
        private static readonly Queue<Action> queue = new Queue<Action>();
        private static readonly List<(long Due, long Order, Action Work)> delayed = new List<(long, long, Action)>();
        private static readonly AutoResetEvent signal = new AutoResetEvent(false);
        private static long order;
        private static int operations;
        private static int requests;
        private static int leastBusy = int.MaxValue;
        private static readonly Context context = new Context();

        /// <summary>
        /// Gets the thread that pumps the queue at present.
        /// </summary>
        public static Thread MainThread { get; private set; }

        /// <summary>
        /// Gets or sets how long the pump waits for outstanding async work (HTTP calls) before it gives up.
        /// </summary>
        public static TimeSpan AsyncTimeout { get; set; } = TimeSpan.FromSeconds(30);

        /// <summary>
        /// Gets or sets how long the pump waits for late work once nothing is pending.
        /// </summary>
        public static TimeSpan IdleWait { get; set; } = TimeSpan.FromMilliseconds(40);

        /// <summary>
        /// Gets the errors that escaped work items since the last call of TakeErrors.
        /// </summary>
        public static List<Exception> Errors { get; } = new List<Exception>();

        /// <summary>
        /// Gets whether the calling thread is the main thread.
        /// </summary>
        public static bool OnMainThread => Thread.CurrentThread == MainThread;

        /// <summary>
        /// Queues work to run on the main thread.
        /// </summary>
        public static void Post(Action work)
        {
            lock (gate)
            {
                queue.Enqueue(work);
            }
            signal.Set();
        }

        /// <summary>
        /// Queues work to run after the immediate work (delays are kept in order, not waited for).
        /// </summary>
        public static void PostDelayed(Action work, long delayMillis)
        {
            lock (gate)
            {
                delayed.Add((delayMillis, order++, work));
            }
            signal.Set();
        }

        /// <summary>
        /// Clears every queue (a new device).
        /// </summary>
        public static void Reset()
        {
            lock (gate)
            {
                queue.Clear();
                delayed.Clear();
                operations = 0;
                Errors.Clear();
            }
        }

        /// <summary>
        /// Makes the calling thread the main thread with the main SynchronizationContext, and returns
        /// the context that was there before.
        /// </summary>
        public static SynchronizationContext Enter()
        {
            var previous = SynchronizationContext.Current;
            MainThread = Thread.CurrentThread;
            SynchronizationContext.SetSynchronizationContext(context);
            return previous;
        }

        /// <summary>
        /// Runs work until nothing is pending: immediate work first, outstanding async operations are
        /// waited for, then delayed work in order. Stops after a bounded number of delayed items so a
        /// repeating timer cannot loop forever.
        /// </summary>
        public static void RunUntilIdle()
        {
            int delayedRun = 0;
            int busyWaits = 0;
            var asyncDeadline = DateTime.UtcNow + AsyncTimeout;
            while (true)
            {
                Action work = null;
                lock (gate)
                {
                    if (queue.Count > 0)
                    {
                        work = queue.Dequeue();
                    }
                }
                if (work != null)
                {
                    busyWaits = 0;
                    Run(work);
                    continue;
                }
                if ((Volatile.Read(ref operations) > 0 || Volatile.Read(ref requests) > 0) && DateTime.UtcNow < asyncDeadline)
                {
                    signal.WaitOne(TimeSpan.FromMilliseconds(50));
                    continue;
                }
                if (signal.WaitOne(IdleWait) || (ThreadPoolBusy() && busyWaits++ < 50))
                {
                    continue;
                }
                lock (gate)
                {
                    if (delayed.Count > 0 && delayedRun < 200)
                    {
                        delayed.Sort((a, b) => a.Due != b.Due ? a.Due.CompareTo(b.Due) : a.Order.CompareTo(b.Order));
                        work = delayed[0].Work;
                        delayed.RemoveAt(0);
                        delayedRun++;
                    }
                }
                if (work == null)
                {
                    return;
                }
                asyncDeadline = DateTime.UtcNow + AsyncTimeout;
                Run(work);
            }
        }

        /// <summary>
        /// HTTP requests in flight count as outstanding work too: the app starts some calls without
        /// awaiting them, and the pump must not go idle before their replies post back.
        /// </summary>
        static MainLoop()
        {
            DiagnosticListener.AllListeners.Subscribe(new HttpRequests());
        }

        /// <summary>
        /// Whether other threads still have work queued or running (beyond the fewest ever seen busy,
        /// such as the test runner's own): a reply being read or handled off the main thread is about
        /// to post back.
        /// </summary>
        private static bool ThreadPoolBusy()
        {
            ThreadPool.GetMaxThreads(out int max, out _);
            ThreadPool.GetAvailableThreads(out int available, out _);
            leastBusy = Math.Min(leastBusy, max - available);
            return ThreadPool.PendingWorkItemCount > 0 || max - available > leastBusy;
        }

        private static void Run(Action work)
        {
            try
            {
                work();
            }
            catch (Exception ex)
            {
                Errors.Add(ex);
                Console.Error.WriteLine("[main] uncaught: " + ex);
            }
        }

        /// <summary>
        /// Counts requests between HttpClient's request and response events.
        /// </summary>
        private class HttpRequests : IObserver<DiagnosticListener>, IObserver<KeyValuePair<string, object>>
        {
            public void OnNext(DiagnosticListener listener)
            {
                if (listener.Name == "HttpHandlerDiagnosticListener")
                {
                    listener.Subscribe(this, name => name == "System.Net.Http.Request" || name == "System.Net.Http.Response");
                }
            }

            public void OnNext(KeyValuePair<string, object> value)
            {
                if (value.Key == "System.Net.Http.Request")
                {
                    Interlocked.Increment(ref requests);
                }
                else if (value.Key == "System.Net.Http.Response")
                {
                    Interlocked.Decrement(ref requests);
                    signal.Set();
                }
            }

            public void OnCompleted()
            {
            }

            public void OnError(Exception error)
            {
            }
        }

        /// <summary>
        /// The main thread's SynchronizationContext: continuations post to the queue, and async void
        /// methods count as outstanding operations until they finish.
        /// </summary>
        private class Context : SynchronizationContext
        {
            public override void Post(SendOrPostCallback d, object state)
            {
                MainLoop.Post(() => d(state));
            }

            public override void Send(SendOrPostCallback d, object state)
            {
                if (OnMainThread)
                {
                    d(state);
                }
                else
                {
                    using (var done = new ManualResetEventSlim())
                    {
                        MainLoop.Post(() =>
                        {
                            try
                            {
                                d(state);
                            }
                            finally
                            {
                                done.Set();
                            }
                        });
                        done.Wait();
                    }
                }
            }

            public override void OperationStarted()
            {
                Interlocked.Increment(ref operations);
            }

            public override void OperationCompleted()
            {
                Interlocked.Decrement(ref operations);
                signal.Set();
            }

            public override SynchronizationContext CreateCopy()
            {
                return this;
            }
        }
    }
}
