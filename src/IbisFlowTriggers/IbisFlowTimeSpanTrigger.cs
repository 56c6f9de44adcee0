/*
 * A trigger that ends its step after a fixed number of seconds. PrepareCancellation schedules the
 * fresh source to cancel itself, and the overridden wait loop reports the elapsed share of that
 * time as Progress until the cancel arrives.
 */
using GALSANIX.Classes.IbisTemplates;
using GALSANIX.Properties;
using System;
using System.Threading;

namespace GALSANIX.Classes.IbisFlowTriggers
{
    [Serializable]
    public class IbisFlowTimeSpanTrigger : IbisFlowTriggerAbstract
    {
        public int Seconds { get; set; }

        public override string Parameter
        {
            get
            {
                return string.Format(Seconds == 1 ? Resources.FLOW_TRIGGER_TIMESPAN_CONDITION1 : Resources.FLOW_TRIGGER_TIMESPAN_CONDITIONN, Seconds.ToString());
            }
        }

        public IbisFlowTimeSpanTrigger()
        {
        }

        public IbisFlowTimeSpanTrigger(IbisTemplate template, int seconds) : base(template)
        {
            Seconds = seconds;
        }

        protected override void PrepareCancellation()
        {
            base.PrepareCancellation();
            // Seconds are turned into milliseconds, so 5 becomes 5,000; a zero makes the source
            // cancel at once.
            Cancellation.CancelAfter(Seconds * 1_000);
        }

        protected override void Delay(CancellationToken token)
        {
            DateTime date = DateTime.Now;

            while (!token.IsCancellationRequested)
            {
                // The share of the wait already passed: 2.5 seconds into a 10-second trigger gives
                // 0.25.
                Progress = DateTime.Now.Subtract(date).TotalSeconds / Seconds;

                Thread.Sleep(100);
            }
        }
    }
}
