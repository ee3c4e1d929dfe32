// Stands in for Android.OS.Looper: a message queue run by one thread. The main looper runs on a dedicated UI thread, made on
// first use; JavaVM.PostToMainThread and a SynchronizationContext on that thread post to it. After each message the host lays
// out the screen (Android.Host.AppHost), as Android's traversal after a message does; an exception that escapes a message is the
// app's crash (AppHost.Crash).
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Threading;
using Android.Runtime;

namespace Android.OS
{
    public sealed class Looper : Java.Lang.Object
    {
        sealed class Message
        {
            public long When, Seq;
            public Action Action;
        }

        static readonly object gate = new object();
        static Looper main;
        [ThreadStatic] static Looper current;
        static readonly Stopwatch clock = Stopwatch.StartNew();

        readonly List<Message> queue = new List<Message>();
        long seq;
        internal long LastActive;
        internal volatile bool Busy;

        Looper(Thread thread) { Thread = thread; }

        Thread Thread { get; }

        internal static long Now => clock.ElapsedMilliseconds;

        /// <summary>
        /// Made on first read, on a new background thread named main; Android's main looper is the
        /// process's main thread, prepared before app code runs.
        /// </summary>
        public static Looper MainLooper
        {
            get
            {
                lock (gate)
                {
                    if (main != null) return main;
                    var started = new ManualResetEventSlim();
                    var thread = new Thread(() =>
                    {
                        current = main;
                        SynchronizationContext.SetSynchronizationContext(new LooperContext(main));
                        started.Set();
                        main.Loop();
                    }) { IsBackground = true, Name = "main" };
                    main = new Looper(thread);
                    JavaVM.PostToMainThread = action => main.Enqueue(action, 0);
                    thread.Start();
                    started.Wait();
                    return main;
                }
            }
        }

        /// <summary>
        /// Only the main looper's thread sets current, so other threads get null, where Android
        /// gives the looper Looper.prepare made for them.
        /// </summary>
        public static Looper MyLooper() => current;

        internal bool IsCurrent => Thread == System.Threading.Thread.CurrentThread;

        internal void Enqueue(Action action, long delayMillis)
        {
            lock (queue)
            {
                queue.Add(new Message { When = Now + Math.Max(0, delayMillis), Seq = seq++, Action = action });
                Monitor.PulseAll(queue);
            }
        }

        /// <summary>Whether a message is waiting that is due within the given time.</summary>
        internal bool HasDue(long withinMillis)
        {
            lock (queue)
            {
                var limit = Now + withinMillis;
                foreach (var m in queue) if (m.When <= limit) return true;
                return false;
            }
        }

        void Loop()
        {
            while (true)
            {
                Message next = null;
                lock (queue)
                {
                    while (next == null)
                    {
                        var now = Now;
                        foreach (var m in queue)
                            if (m.When <= now && (next == null || m.When < next.When || m.When == next.When && m.Seq < next.Seq)) next = m;
                        if (next != null) { queue.Remove(next); break; }
                        long wait = -1;
                        foreach (var m in queue) wait = wait < 0 ? m.When - now : Math.Min(wait, m.When - now);
                        Monitor.Wait(queue, wait < 0 ? Timeout.Infinite : (int)Math.Max(1, wait));
                    }
                }
                Busy = true;
                LastActive = Now;
                Run(next.Action);
                Run(Host.AppHost.Traverse);
                LastActive = Now;
                Busy = false;
            }
        }

        /// <summary>
        /// An exception goes to AppHost.Crash and the loop goes on; on Android it reaches the
        /// uncaught-exception handler and ends the process.
        /// </summary>
        static void Run(Action action)
        {
            try { action(); }
            catch (Exception e) { Host.AppHost.Crash(e); }
        }

        sealed class LooperContext : SynchronizationContext
        {
            readonly Looper looper;
            public LooperContext(Looper looper) { this.looper = looper; }
            public override void Post(SendOrPostCallback d, object state) => looper.Enqueue(() => d(state), 0);
            public override void Send(SendOrPostCallback d, object state)
            {
                if (looper.IsCurrent) d(state);
                else base.Send(d, state);
            }
            public override SynchronizationContext CreateCopy() => this;
        }
    }
}
