/*
 * Counts the calls of IbisSender's callback. With interval 0 a template is sent once, as soon as
 * it is set. With interval 1 it is sent at once, then repeatedly, until SendContinuous is turned
 * off.
 */
using System.Threading;
using GALSANIX.Classes.IbisSender;
using GALSANIX.Classes.IbisTemplates;
using Xunit;

namespace IBIS.Tests
{
    public class SenderTests
    {
        /// <summary>
        /// xUnit makes a new instance for each test, so every test starts counting at 0.
        /// </summary>
        private int _sends;

        [Fact]
        public void NewTemplateIsSentOnceAtOnce()
        {
            IbisSender sender = new IbisSender(0, () => Interlocked.Increment(ref this._sends));
            IbisTemplate template = new IbisTemplate("Vorlage");

            sender.Data = template;
            // Setting the same template again does not send it again.
            sender.Data = template;

            Assert.Equal(1, this._sends);
            // Waits 1.2 seconds to show that interval 0 never repeats the send.
            Thread.Sleep(1200);
            Assert.Equal(1, this._sends);
        }

        [Fact]
        public void ContinuousSendingRepeatsUntilTurnedOff()
        {
            IbisSender sender = new IbisSender(1, () => Interlocked.Increment(ref this._sends));
            sender.Data = new IbisTemplate("Vorlage");

            // Once at once, then every second.
            Thread.Sleep(2500);
            Assert.True(this._sends >= 3);

            sender.SendContinuous = false;
            int sends = this._sends;
            Thread.Sleep(1500);
            Assert.Equal(sends, this._sends);

            sender.SendContinuous = true;
            sender.SendInterval = 0;
            // With interval 0, continuous sending switches itself off.
            Assert.False(sender.SendContinuous);
        }
    }
}
