/*
 * Each test builds an IbisFlow through _ui and reads its state only through _ui.Run and _ui.Get.
 * _sent records the name of every template the sender sends. WaitFor polls a condition every 50 ms
 * for up to 10 seconds, and checks of timing sleep and then compare the joined names. The
 * constructor installs this instance's sender as the static IbisFlowTriggerAbstract.IbisSender,
 * and Dispose cancels the flow before disposing _ui.
 */
using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading;
using GALSANIX.Classes.IbisFlows;
using GALSANIX.Classes.IbisFlowTriggers;
using GALSANIX.Classes.IbisSender;
using GALSANIX.Classes.IbisTemplates;
using GALSANIX.Classes.Logger;
using Xunit;

namespace IBIS.Tests
{
    /// <summary>
    /// Flows run on a thread with a WPF dispatcher, as on Main's UI thread, and hand the templates
    /// of completed steps to the sender that Main sets on IbisFlowTriggerAbstract.
    /// </summary>
    public sealed class FlowTests : IDisposable
    {
        private readonly UiThread _ui = new UiThread();
        /// <summary>
        /// Filled by the sender's callback and read by the test thread, which is why a concurrent
        /// queue is used.
        /// </summary>
        private readonly ConcurrentQueue<string> _sent = new ConcurrentQueue<string>();
        private readonly IbisSender _sender;
        private IbisFlow _flow;

        public FlowTests()
        {
            // The callback reads _sender.Data when it fires, after the field is assigned, so it
            // records the template the sender holds at that moment.
            this._sender = new IbisSender(0, () => this._sent.Enqueue(this._sender.Data?.Name));
            // Static and shared by every flow, so each test instance replaces the sender of the
            // previous one.
            IbisFlowTriggerAbstract.IbisSender = this._sender;
        }

        public void Dispose()
        {
            // Cancelled first so that no step is still waiting when _ui is disposed.
            this._ui.Run(() => this._flow?.CancelFlow());
            this._ui.Dispose();
        }

        private static IbisFlowTriggerAbstract Timed(string name)
        {
            // A step that completes one second after it starts, as the Seconds value in
            // PersistenceTests shows.
            return new IbisFlowTimeSpanTrigger(new IbisTemplate(name), 1);
        }

        private static IbisFlowTriggerAbstract Manual(string name)
        {
            return new IbisFlowManualTrigger(new IbisTemplate(name));
        }

        private void Start(bool autoActive, bool repeating, params IbisFlowTriggerAbstract[] steps)
        {
            this._ui.Run(() =>
            {
                // IsActive is set last so that IsAutoActive and IsRepeating are in place when the
                // flow is activated.
                this._flow = new IbisFlow("Ablauf", steps[0]) { IsAutoActive = autoActive, IsRepeating = repeating };
                foreach (IbisFlowTriggerAbstract step in steps.Skip(1)) this._flow.IbisFlowTriggers.Add(step);
                this._flow.IsActive = true;
            });
        }

        private void WaitFor(Func<IbisFlow, bool> condition)
        {
            Stopwatch watch = Stopwatch.StartNew();
            // The condition runs inside _ui.Get, so it reads the flow on the thread that changes
            // it.
            while (!this._ui.Get(() => condition(this._flow)))
            {
                if (watch.Elapsed > TimeSpan.FromSeconds(10)) throw new TimeoutException();
                Thread.Sleep(50);
            }
        }

        /// <summary>
        /// Waits until the step at index has started and is waiting for its end.
        /// </summary>
        private void WaitForRunningStep(int index)
        {
            // == false rejects a null Cancellation as well as a requested one, so only a step that
            // is still waiting matches.
            this.WaitFor(flow => flow.Step == index && flow.IbisFlowTriggers[index].Cancellation?.IsCancellationRequested == false);
        }

        /// <summary>
        /// Names in send order, such as "A,B".
        /// </summary>
        private string Sent => string.Join(",", this._sent);

        [Fact]
        public void ActivatedFlowPerformsItsStepsInOrder()
        {
            this.Start(true, false, Timed("A"), Timed("B"));

            // An auto-active flow is already running once Start returns.
            Assert.True(this._ui.Get(() => this._flow.IsRunning));
            this.WaitFor(flow => !flow.IsRunning);

            Assert.Equal("A,B", this.Sent);
            // A non-repeating flow ends with Step on its last index, here 1.
            Assert.Equal(1, this._ui.Get(() => this._flow.Step));
        }

        [Fact]
        public void ManualStepWaitsUntilMoveForward()
        {
            this.Start(false, false, Manual("A"), Timed("B"));
            // Without IsAutoActive, activation alone does not start the flow.
            Assert.False(this._ui.Get(() => this._flow.IsRunning));

            this._ui.Run(() => this._flow.IsRunning = true);
            this.WaitForRunningStep(0);
            // A full second, as long as a timed step, shows that the manual step A is not sent by
            // itself.
            Thread.Sleep(1000);
            Assert.Equal("", this.Sent);

            this._ui.Run(() => this._flow.MoveForward());
            this.WaitFor(flow => !flow.IsRunning);
            Assert.Equal("A,B", this.Sent);
        }

        [Fact]
        public void RepeatingFlowWrapsAndPauseStopsIt()
        {
            this.Start(true, true, Timed("A"), Timed("B"));
            // Three sends mean A, B and then A again, so the flow has wrapped from step 1 back to
            // step 0 and is now in B.
            this.WaitFor(flow => this._sent.Count == 3);
            // Waits 300 ms so the stop falls inside step B's one-second wait.
            Thread.Sleep(300);

            this._ui.Run(() => this._flow.StopFlow(true));

            this.WaitFor(flow => !flow.IsRunning);
            // 1.5 seconds is longer than B's wait, so a B that kept running would show in Sent.
            Thread.Sleep(1500);
            Assert.Equal("A,B,A", this.Sent);
            // After StopFlow(true) the flow keeps both its step and IsActive.
            Assert.Equal(1, this._ui.Get(() => this._flow.Step));
            Assert.True(this._ui.Get(() => this._flow.IsActive));
        }

        [Fact]
        public void MovesPlaceARunningFlowWithoutSendingTheLeftStep()
        {
            this.Start(true, false, Manual("A"), Manual("B"), Manual("C"));
            this.WaitForRunningStep(0);

            // Jumping to step 2 and then back one lands on step 1 without sending either step
            // left.
            this._ui.Run(() => this._flow.MoveToIndex(2));
            this.WaitForRunningStep(2);
            this._ui.Run(() => this._flow.MoveBackward());
            this.WaitForRunningStep(1);
            Assert.Equal("", this.Sent);

            // Completing step 1 sends B and starts step 2.
            this._ui.Run(() => this._flow.MoveForward());
            this.WaitForRunningStep(2);
            Assert.Equal("B", this.Sent);
        }

        // Main's sender sends a template only when it differs from the one it holds, so A run
        // again after B (manual, not sent) shows only in the step.
        [Fact]
        public void MovesToTheFirstTheSameOrTheNextStepGoOnInOneLoop()
        {
            this.Start(true, false, Timed("A"), Manual("B"), Timed("C"));
            // A completes after one second, and the flow then waits at the manual step B.
            this.WaitForRunningStep(1);

            this._ui.Run(() => this._flow.MoveBackward());
            this.WaitForRunningStep(0);
            // A runs again and moves on to B by itself.
            this.WaitForRunningStep(1);
            Assert.Equal("A", this.Sent);

            // Moving to the current index starts step 1 again.
            this._ui.Run(() => this._flow.MoveToIndex(1));
            this.WaitForRunningStep(1);

            // Jumping to C leaves B unsent. The timed step C completes and ends the flow at step
            // 2.
            this._ui.Run(() => this._flow.MoveToIndex(2));
            this.WaitFor(flow => !flow.IsRunning);
            Thread.Sleep(1500);
            Assert.Equal("A,C", this.Sent);
            Assert.Equal(2, this._ui.Get(() => this._flow.Step));
        }

        [Fact]
        public void CancelFlowStopsARunningStepAndRewinds()
        {
            this.Start(true, false, Manual("A"), Manual("B"));
            this.WaitForRunningStep(0);
            this._ui.Run(() => this._flow.MoveForward());
            this.WaitForRunningStep(1);

            this._ui.Run(() => this._flow.CancelFlow());
            // Gives the cancelled step time to end before the checks.
            Thread.Sleep(700);

            Assert.Equal("A", this.Sent);
            Assert.Equal(0, this._ui.Get(() => this._flow.Step));
            Assert.False(this._ui.Get(() => this._flow.IsRunning || this._flow.IsActive));
        }

        // In the window, the log refuses entries from another thread, such as the finalizer's: a
        // step collected while another one runs is cancelled without a word.
        [Fact]
        public void StepCollectedWhileAnotherRunsLogsNothing()
        {
            // Logger's levels are global, so they are restored for the other tests in the finally
            // block.
            LogLevel levels = Logger.LogLevels;
            Logger.SetLevel(LogLevel.Debug | LogLevel.Error);
            try
            {
                PerformStepAndDropIt();
                this.Start(false, false, Manual("B"));
                this._ui.Run(() => this._flow.IsRunning = true);
                this.WaitForRunningStep(0);
                // Counted while B runs. The finalizer of the dropped step must not add to this
                // count.
                int entries = Logger.Data.Count;

                // Collects the step made in PerformStepAndDropIt and runs its finalizer before the
                // count is checked.
                GC.Collect();
                GC.WaitForPendingFinalizers();

                Assert.Equal(entries, Logger.Data.Count);
            }
            finally
            {
                Logger.SetLevel(levels);
            }
        }

        // On a thread of its own that then ends, so that no stack still refers to the step.
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void PerformStepAndDropIt()
        {
            // The using block disposes the second UiThread right after Perform returns.
            using (var ui = new UiThread()) ui.Run(() => Timed("A").Perform());
        }

        [Fact]
        public void MovesOfAStoppedFlowChangeTheStepOnly()
        {
            this.Start(false, false, Manual("A"), Manual("B"), Manual("C"));

            // The flow is not running, so the moves only set Step: 2, then back to 1.
            this._ui.Run(() => this._flow.MoveToIndex(2));
            this._ui.Run(() => this._flow.MoveBackward());

            Assert.Equal(1, this._ui.Get(() => this._flow.Step));
            Assert.False(this._ui.Get(() => this._flow.IsRunning));
        }
    }
}
