// Stand-in for Android's Looper/Handler: the one UI thread and its queue of posted work, plus the host's count of pending app work.
using System;
using System.Collections.Generic;
using System.Threading;

namespace Android.OS
{
    public sealed class Looper : Java.Lang.Object
    {
        sealed class Item
        {
            public long Due, Seq;
            public Action Action;
            public object Token;
        }

        public static Looper MainLooper { get; internal set; }

        readonly List<Item> queue = new List<Item>();
        readonly Thread thread;
        readonly System.Diagnostics.Stopwatch clock = System.Diagnostics.Stopwatch.StartNew();
        long seq;
        bool quit, executing;
        internal Action<Exception> Crash;

        internal Looper(string name)
        {
            thread = new Thread(Loop) { Name = name, IsBackground = true };
        }

        /// <summary>
        /// Only the main loop thread gets a looper here; Android returns the looper of any thread
        /// that has prepared one.
        /// </summary>
        public static Looper MyLooper() => MainLooper != null && MainLooper.IsCurrentThread ? MainLooper : null;

        public bool IsCurrentThread => Thread.CurrentThread == thread;

        internal void Start() => thread.Start();

        internal void Quit()
        {
            lock (queue)
            {
                quit = true;
                Monitor.PulseAll(queue);
            }
        }

        internal void Post(Action action, long delayMillis = 0, object token = null)
        {
            lock (queue)
            {
                var item = new Item { Due = clock.ElapsedMilliseconds + Math.Max(0, delayMillis), Seq = seq++, Action = action, Token = token };
                int i = queue.Count;
                while (i > 0 && (queue[i - 1].Due > item.Due))
                    i--;
                queue.Insert(i, item);
                Monitor.PulseAll(queue);
            }
        }

        internal void Remove(Func<Action, object, bool> match)
        {
            lock (queue)
                queue.RemoveAll(i => match(i.Action, i.Token));
        }

        // Runs the action on the UI thread and waits for it; an exception thrown by the action is rethrown here.
        internal void Invoke(Action action)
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
                    try { action(); }
                    catch (Exception e) { error = e; }
                    finally { done.Set(); }
                });
                done.Wait();
            }
            if (error != null)
                System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(error).Throw();
        }

        internal bool Busy
        {
            get
            {
                lock (queue)
                    return executing || queue.Count > 0;
            }
        }

        void Loop()
        {
            SynchronizationContext.SetSynchronizationContext(new Android.Host.UiSynchronizationContext(this));
            Android.Host.Work.MarkAppFlow();
            while (true)
            {
                Item item;
                lock (queue)
                {
                    while (true)
                    {
                        if (quit)
                            return;
                        if (queue.Count > 0)
                        {
                            long wait = queue[0].Due - clock.ElapsedMilliseconds;
                            if (wait <= 0)
                                break;
                            Monitor.Wait(queue, (int)Math.Min(wait, int.MaxValue));
                        }
                        else
                            Monitor.Wait(queue);
                    }
                    item = queue[0];
                    queue.RemoveAt(0);
                    executing = true;
                }
                try
                {
                    item.Action();
                }
                catch (Exception e)
                {
                    Crash?.Invoke(e);
                }
                finally
                {
                    lock (queue)
                        executing = false;
                }
            }
        }
    }

    public class Handler : Java.Lang.Object
    {
        readonly Looper looper;

        /// <summary>
        /// A thread with no looper falls back to the main looper here, where Android's no-argument
        /// Handler throws a RuntimeException.
        /// </summary>
        public Handler() : this(Looper.MyLooper() ?? Looper.MainLooper) { }

        public Handler(Looper looper) { this.looper = looper; }

        protected Handler(IntPtr handle, Android.Runtime.JniHandleOwnership transfer) : base(handle, transfer) { looper = Looper.MainLooper; }

        public Looper Looper => looper;

        public bool Post(Action action)
        {
            looper.Post(action, 0, this);
            // Always true here; Android returns false when the looper's message queue is exiting.
            return true;
        }

        public bool PostDelayed(Action action, long delayMillis)
        {
            looper.Post(action, delayMillis, this);
            return true;
        }

        public void RemoveCallbacks(Action action) => looper.Remove((a, t) => t == this && a == action);

        /// <summary>
        /// The token is ignored and every callback of this handler is removed; Android removes only
        /// those posted with the given token unless it is null.
        /// </summary>
        public void RemoveCallbacksAndMessages(Java.Lang.Object token) => looper.Remove((a, t) => t == this);
    }
}

namespace Android.Host
{
    // Posts await continuations back to the UI loop and counts running async-void operations.
    public sealed class UiSynchronizationContext : SynchronizationContext
    {
        readonly Android.OS.Looper looper;

        internal UiSynchronizationContext(Android.OS.Looper looper) { this.looper = looper; }

        public override void Post(SendOrPostCallback d, object state) => looper.Post(() => d(state));

        public override void Send(SendOrPostCallback d, object state) => looper.Invoke(() => d(state));

        public override void OperationStarted() => Interlocked.Increment(ref Work.AsyncOperations);

        public override void OperationCompleted() => Interlocked.Decrement(ref Work.AsyncOperations);

        public override SynchronizationContext CreateCopy() => this;
    }

    // Tracks pending app work: the UI queue, async-void operations, and pool threads running work that flowed from the UI thread.
    public static class Work
    {
        internal static int AsyncOperations;
        static int poolBusy;
        [ThreadStatic] static bool inApp;
        static readonly AsyncLocal<object> appFlow = new AsyncLocal<object>(OnFlowChanged);

        internal static void MarkAppFlow() => appFlow.Value = typeof(Work);

        internal static void Reset() => Volatile.Write(ref AsyncOperations, 0);

        static void OnFlowChanged(AsyncLocalValueChangedArgs<object> args)
        {
            if (!args.ThreadContextChanged || !Thread.CurrentThread.IsThreadPoolThread)
                return;
            bool now = args.CurrentValue != null;
            if (now != inApp)
            {
                inApp = now;
                Interlocked.Add(ref poolBusy, now ? 1 : -1);
            }
        }

        public static bool Busy
        {
            get
            {
                var looper = Android.OS.Looper.MainLooper;
                return (looper != null && looper.Busy) || Volatile.Read(ref AsyncOperations) > 0 || Volatile.Read(ref poolBusy) > 0
                    || ThreadPool.PendingWorkItemCount > 0;
            }
        }

        // Waits until no app work is pending for a short quiet spell; false when the limit passes first.
        public static bool Settle(TimeSpan limit)
        {
            var watch = System.Diagnostics.Stopwatch.StartNew();
            int quiet = 0;
            while (watch.Elapsed < limit)
            {
                if (Busy)
                    quiet = 0;
                else if (++quiet >= 6)
                    return true;
                Thread.Sleep(20);
            }
            return false;
        }
    }
}
