// Stand-in for the phone's main thread (Android's Looper): one thread runs every posted callback,
// Device.BeginInvokeOnMainThread, Device.StartTimer and the continuations of async handlers.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading;

namespace Platform
{
    public class MainLoop : SynchronizationContext
    {
        class Timer { public TimeSpan Due; public TimeSpan Interval; public Func<bool> Callback; }

        readonly BlockingCollection<Action> queue = new BlockingCollection<Action>();
        readonly List<Timer> timers = new List<Timer>();
        readonly Stopwatch clock = Stopwatch.StartNew();
        int operations;

        public Thread Thread { get; } = Thread.CurrentThread;

        /// <summary>Called with each exception a callback lets out (on a phone: the app's crash).</summary>
        public Action<Exception> Crashed;

        /// <summary>Called after each callback, so the phone can follow what it changed.</summary>
        public Action Turned;

        public override void Post(SendOrPostCallback d, object state) => queue.Add(() => d(state));

        public override void Send(SendOrPostCallback d, object state)
        {
            if (Thread.CurrentThread == Thread) { d(state); return; }
            using (var done = new ManualResetEventSlim())
            {
                queue.Add(() => { try { d(state); } finally { done.Set(); } });
                done.Wait();
            }
        }

        public override SynchronizationContext CreateCopy() => this;

        // Async void handlers tell their context when they start and end: the loop is at rest only when none is running.
        public override void OperationStarted() => Interlocked.Increment(ref operations);
        public override void OperationCompleted() => Interlocked.Decrement(ref operations);

        public void StartTimer(TimeSpan interval, Func<bool> callback)
        {
            lock (timers) timers.Add(new Timer { Due = clock.Elapsed + interval, Interval = interval, Callback = callback });
            queue.Add(() => { });
        }

        /// <summary>
        /// Runs posted work, timers and async continuations until nothing is left to do: no callback queued,
        /// no async handler still running, and no timer due within 5 s of the start. Returns false when
        /// the limit passes first.
        /// </summary>
        public bool RunToRest(TimeSpan limit)
        {
            var start = clock.Elapsed;
            while (clock.Elapsed - start < limit)
            {
                Timer timer;
                lock (timers) timer = timers.Where(t => t.Due <= clock.Elapsed).OrderBy(t => t.Due).FirstOrDefault();
                if (timer != null)
                {
                    lock (timers) timers.Remove(timer);
                    Run(() =>
                    {
                        if (timer.Callback())
                            lock (timers) { timer.Due = clock.Elapsed + timer.Interval; timers.Add(timer); }
                    });
                    continue;
                }
                TimeSpan? next;
                lock (timers) next = timers.Count == 0 ? (TimeSpan?)null : timers.Min(t => t.Due);
                bool busy = Volatile.Read(ref operations) > 0 || (next.HasValue && next.Value <= start + TimeSpan.FromSeconds(5));
                var wait = busy ? TimeSpan.FromMilliseconds(50) : TimeSpan.FromMilliseconds(100);
                if (next.HasValue && next.Value - clock.Elapsed < wait)
                    wait = next.Value - clock.Elapsed < TimeSpan.Zero ? TimeSpan.Zero : next.Value - clock.Elapsed;
                if (queue.TryTake(out var work, wait))
                    Run(work);
                else if (!busy && (!next.HasValue || next.Value > clock.Elapsed))
                    return true;
            }
            return false;
        }

        void Run(Action work)
        {
            try { work(); }
            catch (Exception e) { Crashed?.Invoke(e); }
            Turned?.Invoke();
        }
    }
}
