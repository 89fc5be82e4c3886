// Stand-in for Android.OS.Looper (Mono.Android): the main looper is the app's one UI thread, running posted work in order.
using System.Collections.Concurrent;
using System.Runtime.ExceptionServices;
using Android.Host;

namespace Android.OS
{
    public sealed class Looper : Java.Lang.Object
    {
        readonly BlockingCollection<Action> queue = new BlockingCollection<Action>();
        readonly Thread thread;

        Looper()
        {
            thread = new Thread(Loop) { IsBackground = true, Name = "main" };
            thread.Start();
        }

        public static Looper MainLooper { get; private set; } = null!;

        internal bool IsCurrentThread => Thread.CurrentThread == thread;

        // A new host's UI thread; the one before it stops, so work that an earlier run's threads still post goes nowhere.
        internal static void Prepare()
        {
            MainLooper?.queue.CompleteAdding();
            MainLooper = new Looper();
        }

        internal void Post(Action action)
        {
            queue.TryAdd(action);
        }

        // Runs the action on the UI thread and waits for it; an exception it throws comes back to the caller.
        internal void Invoke(Action action)
        {
            if (IsCurrentThread)
            {
                action();
                return;
            }
            if (queue.IsAddingCompleted)
            {
                return;
            }
            ExceptionDispatchInfo? error = null;
            using var done = new ManualResetEventSlim();
            Post(() =>
            {
                try
                {
                    action();
                }
                catch (Exception e)
                {
                    error = ExceptionDispatchInfo.Capture(e);
                }
                finally
                {
                    done.Set();
                }
            });
            done.Wait();
            error?.Throw();
        }

        // Waits until the UI thread has run out of posted work.
        internal void WaitIdle()
        {
            do
            {
                Invoke(() => { });
            }
            while (queue.Count > 0);
        }

        void Loop()
        {
            foreach (var action in queue.GetConsumingEnumerable())
            {
                try
                {
                    action();
                }
                catch (Exception e)
                {
                    AndroidHost.Current.Crash(e);
                }
            }
        }
    }
}
