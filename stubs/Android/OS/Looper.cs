// Stand-in for Android.OS.Looper of Mono.Android: the UI thread's message loop, with the
// SynchronizationContext that brings `await` continuations back to it.
using System;
using System.Collections.Concurrent;
using System.Threading;

namespace Android.OS
{
    public sealed class Looper : Java.Lang.Object
    {
        readonly BlockingCollection<Action> queue = new BlockingCollection<Action>();
        readonly Thread thread;
        int pending;

        internal static Looper MainLooper { get; private set; }

        Looper()
        {
            thread = new Thread(Loop) { IsBackground = true, Name = "main" };
        }

        // Starts the UI thread once; the host and the tests call it before creating an activity.
        internal static Looper StartMain()
        {
            if (MainLooper == null || MainLooper.HasQuit) { MainLooper = new Looper(); MainLooper.thread.Start(); }
            return MainLooper;
        }

        void Loop()
        {
            SynchronizationContext.SetSynchronizationContext(new LooperContext(this));
            foreach (var action in queue.GetConsumingEnumerable())
            {
                try { action(); }
                catch (Exception e) { Console.Error.WriteLine("[exception on UI thread] " + e); }
                finally { Interlocked.Decrement(ref pending); }
            }
        }

        internal bool IsCurrentThread => Thread.CurrentThread == thread;

        // The process ends: nothing more runs on this thread (the tests start each app anew).
        internal void Quit() => queue.CompleteAdding();

        internal bool HasQuit => queue.IsAddingCompleted;

        internal void Post(Action action)
        {
            if (HasQuit) return;
            Interlocked.Increment(ref pending);
            queue.Add(action);
        }

        // Runs the action on the UI thread and waits for it; an exception comes back to the caller.
        internal void Send(Action action)
        {
            if (IsCurrentThread) { action(); return; }
            if (HasQuit) return;
            Exception error = null;
            using (var done = new ManualResetEventSlim())
            {
                Interlocked.Increment(ref pending);
                queue.Add(() => { try { action(); } catch (Exception e) { error = e; } finally { done.Set(); } });
                done.Wait();
            }
            if (error != null) System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(error).Throw();
        }

        // True when no message waits or runs (the host prints changes once the loop is idle).
        internal bool IsIdle => Volatile.Read(ref pending) == 0;

        sealed class LooperContext : SynchronizationContext
        {
            readonly Looper looper;
            public LooperContext(Looper looper) { this.looper = looper; }
            public override void Post(SendOrPostCallback d, object state) => looper.Post(() => d(state));
            public override void Send(SendOrPostCallback d, object state) => looper.Send(() => d(state));
            public override SynchronizationContext CreateCopy() => this;
        }
    }
}
