// Stand-in for Android.OS of the Android host (Mono.Android): only the members the app calls, and the UI thread's message loop.
using System;
using System.Collections.Generic;
using System.Runtime.ExceptionServices;
using System.Threading;
using System.Threading.Tasks;

namespace Android.OS
{
    public enum BuildVersionCodes
    {
        P = 28,
        Q = 29
    }

    public static class Build
    {
        public static string Manufacturer => "Stand-in";
        public static string Model => "Device";

        public static class VERSION
        {
            /// <summary>
            /// Fixed at Q (29) here, whatever the device.
            /// </summary>
            public static BuildVersionCodes SdkInt => BuildVersionCodes.Q;
            public static string Sdk => ((int)SdkInt).ToString();
        }
    }

    public class Bundle : Java.Lang.Object
    {
    }

    public interface IBinder
    {
    }

    public class Binder : Java.Lang.Object, IBinder
    {
    }

    /// <summary>
    /// The UI thread: one thread running posted messages in order of due time, with a
    /// SynchronizationContext that posts to it, so awaits made on it continue on it.
    /// </summary>
    public sealed class Looper : Java.Lang.Object
    {
        private class Message
        {
            public DateTime Due;
            public long Seq;
            public Action Action;
        }

        private class Context : SynchronizationContext
        {
            private readonly Looper looper;

            public Context(Looper looper)
            {
                this.looper = looper;
            }

            public override void Post(SendOrPostCallback d, object state) => looper.Post(() => d(state), 0);

            public override void Send(SendOrPostCallback d, object state) => looper.Run(() => d(state));

            public override SynchronizationContext CreateCopy() => this;
        }

        private readonly List<Message> queue = new List<Message>();
        private readonly Thread thread;
        private long seq;
        private bool running;
        private int work;

        public static Looper MainLooper { get; } = new Looper();

        internal readonly List<Exception> Errors = new List<Exception>();

        private Looper()
        {
            thread = new Thread(Loop) { IsBackground = true, Name = "UI" };
            thread.Start();
        }

        public bool IsCurrentThread => Thread.CurrentThread == thread;

        internal void Post(Action action, long delayMillis)
        {
            lock (queue)
            {
                queue.Add(new Message { Due = DateTime.UtcNow.AddMilliseconds(Math.Max(0, delayMillis)), Seq = seq++, Action = action });
                queue.Sort((a, b) => a.Due != b.Due ? a.Due.CompareTo(b.Due) : a.Seq.CompareTo(b.Seq));
                Monitor.PulseAll(queue);
            }
        }

        /// <summary>
        /// Runs the action on the UI thread and returns when it has run (at once when called there).
        /// </summary>
        internal void Run(Action action)
        {
            if (IsCurrentThread)
            {
                action();
                return;
            }

            Exception error = null;
            using (var done = new ManualResetEventSlim())
            {
                Post(() =>
                {
                    try
                    {
                        action();
                    }
                    catch (Exception e)
                    {
                        error = e;
                    }
                    finally
                    {
                        done.Set();
                    }
                }, 0);
                done.Wait();
            }

            if (error != null)
            {
                ExceptionDispatchInfo.Capture(error).Throw();
            }
        }

        /// <summary>
        /// Work done off the UI thread that will post back to it (AsyncTask, page loads).
        /// </summary>
        internal void BeginWork() => Interlocked.Increment(ref work);

        internal void EndWork()
        {
            Interlocked.Decrement(ref work);
            lock (queue)
            {
                Monitor.PulseAll(queue);
            }
        }

        /// <summary>
        /// True when no message is running or due before the deadline and no work is out.
        /// </summary>
        internal bool IsIdle(DateTime deadline)
        {
            lock (queue)
            {
                return !running && Volatile.Read(ref work) == 0 && (queue.Count == 0 || queue[0].Due > deadline);
            }
        }

        private void Loop()
        {
            SynchronizationContext.SetSynchronizationContext(new Context(this));
            while (true)
            {
                Message next;
                lock (queue)
                {
                    while (queue.Count == 0 || queue[0].Due > DateTime.UtcNow)
                    {
                        var wait = queue.Count == 0 ? Timeout.InfiniteTimeSpan : queue[0].Due - DateTime.UtcNow;
                        Monitor.Wait(queue, wait < TimeSpan.Zero ? TimeSpan.Zero : wait);
                    }

                    next = queue[0];
                    queue.RemoveAt(0);
                    running = true;
                }

                try
                {
                    next.Action();
                }
                catch (Exception e)
                {
                    // An uncaught exception is recorded and printed and the loop goes on; on
                    // Android it ends the process.
                    lock (Errors)
                    {
                        Errors.Add(e);
                    }

                    Console.Error.WriteLine("Uncaught exception on the UI thread: " + e);
                }
                finally
                {
                    lock (queue)
                    {
                        running = false;
                    }
                }
            }
        }
    }

    public class Handler : Java.Lang.Object
    {
        /// <summary>
        /// Always posts to the main looper and returns true here. On Android, a Handler built with
        /// no looper posts to the creating thread's looper and throws at construction when that
        /// thread has none.
        /// </summary>
        public bool Post(Action action)
        {
            Looper.MainLooper.Post(action, 0);
            return true;
        }

    }

    /// <summary>
    /// Runs DoInBackground on a worker thread, then OnPostExecute on the UI thread.
    /// </summary>
    public abstract class AsyncTask : Java.Lang.Object
    {
        protected abstract Java.Lang.Object DoInBackground(params Java.Lang.Object[] native_parms);

        protected virtual void OnPostExecute(Java.Lang.Object result)
        {
        }

        /// <summary>
        /// Each call starts its own thread-pool task here, and calling it twice is allowed. Android
        /// runs tasks one at a time on a serial executor and throws IllegalStateException when a
        /// task is executed a second time.
        /// </summary>
        public AsyncTask Execute(params Java.Lang.Object[] parms)
        {
            var looper = Looper.MainLooper;
            looper.BeginWork();
            Task.Run(() =>
            {
                try
                {
                    var result = DoInBackground(parms);
                    looper.Post(() => OnPostExecute(result), 0);
                }
                catch (Exception e)
                {
                    // Here a failure is rethrown on the UI thread, where the loop records it. On
                    // Android the error is raised from the worker thread.
                    looper.Post(() => throw new InvalidOperationException("AsyncTask.DoInBackground failed", e), 0);
                }
                finally
                {
                    looper.EndWork();
                }
            });
            return this;
        }
    }
}
