/*
 * Runs a background STA thread with a WPF dispatcher loop so that tests can hand work to it and
 * wait for the result. The constructor blocks until the thread has published its dispatcher.
 * Dispose ends the pushed frame, which stops the loop.
 */
using System;
using System.Threading;
using System.Windows.Threading;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace IBIS.Tests
{
    /// <summary>
    /// A thread with a running WPF dispatcher, as Main's UI thread is. Work is handed to it with
    /// Run, which waits until the work has been done.
    /// </summary>
    public sealed class UiThread : IDisposable
    {
        private readonly DispatcherFrame _frame = new DispatcherFrame();
        public Dispatcher Dispatcher { get; private set; }

        public UiThread()
        {
            var ready = new ManualResetEventSlim();
            var thread = new Thread(() =>
            {
                this.Dispatcher = Dispatcher.CurrentDispatcher;
                // Makes awaits inside queued work resume on this dispatcher thread.
                SynchronizationContext.SetSynchronizationContext(new PostingContext(this.Dispatcher));
                ready.Set();
                Dispatcher.PushFrame(this._frame);
            });
            thread.IsBackground = true;
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            // Without this wait, Run could read a still-null Dispatcher.
            ready.Wait();
        }

        public void Run(Action action)
        {
            var done = new ManualResetEventSlim();
            Exception error = null;
            this.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new Action(() =>
            {
                try { action(); }
                catch (Exception e) { error = e; }
                done.Set();
            }));
            // After 20 seconds a TimeoutException is thrown, but the queued action may still run
            // later.
            if (!done.Wait(TimeSpan.FromSeconds(20))) throw new TimeoutException();
            // Wrapping the exception keeps its original stack trace as the inner exception.
            if (error != null) throw new AggregateException(error);
        }

        public T Get<T>(Func<T> func)
        {
            T result = default(T);
            // The result is written on the dispatcher thread and read here only after Run has
            // waited for it.
            this.Run(() => result = func());
            return result;
        }

        public void Dispose()
        {
            // Send priority lets the frame exit ahead of queued Normal work, so PushFrame returns
            // and the thread ends.
            this.Dispatcher.BeginInvoke(DispatcherPriority.Send, new Action(() => this._frame.Continue = false));
        }

        /// <summary>
        /// Continuations after await come back to the dispatcher, as under WPF.
        /// </summary>
        private sealed class PostingContext : SynchronizationContext
        {
            private readonly Dispatcher _dispatcher;

            public PostingContext(Dispatcher dispatcher)
            {
                this._dispatcher = dispatcher;
            }

            public override void Post(SendOrPostCallback d, object state)
            {
                this._dispatcher.BeginInvoke(DispatcherPriority.Normal, new Action(() => d(state)));
            }
        }
    }
}
