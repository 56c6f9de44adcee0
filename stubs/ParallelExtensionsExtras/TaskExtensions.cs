// Stand-in for Task.WaitWithPumping of ParallelExtensionsExtras, which no package registry serves
// here. Written from its caller, IbisFlowTriggerAbstract.PrepareTask, with only the dispatcher
// calls that also work under Mono's WindowsBase.
using System.Windows.Threading;

namespace System.Threading.Tasks
{
    public static class TaskPumpingExtensions
    {
        /// <summary>
        /// Blocks until the task has ended while the calling thread's dispatcher keeps processing,
        /// so Dispatcher.Invoke calls made meanwhile still run. A faulted or cancelled task throws
        /// its exception here.
        /// </summary>
        public static void WaitWithPumping(this Task task)
        {
            Dispatcher dispatcher = Dispatcher.CurrentDispatcher;
            DispatcherFrame frame = new DispatcherFrame();
            // The frame is ended from the dispatcher's own thread, which also wakes it.
            task.ContinueWith(_ => dispatcher.BeginInvoke(DispatcherPriority.Send, new Action(() => frame.Continue = false)), TaskContinuationOptions.ExecuteSynchronously);
            Dispatcher.PushFrame(frame);
            task.GetAwaiter().GetResult();
        }
    }
}
