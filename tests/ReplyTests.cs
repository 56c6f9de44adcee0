using System;
using GALSANIX.Classes.IbisDataSets;
using Xunit;

namespace IBIS.Tests
{
    /// <summary>
    /// Received text handed to a reply data set as Main's serial port handler does it.
    /// </summary>
    public class ReplyTests
    {
        [Theory]
        [InlineData(typeof(IbisDS120), "a5\r", true, "5", "a5")]
        [InlineData(typeof(IbisDS130), "h0\r", true, "0", "h0")]
        [InlineData(typeof(IbisDS120), "h0\r", false, "", "a0")]
        public void MatchTakesTheStatusDigit(Type type, string received, bool matched, string output, string expected)
        {
            var ds = (IbisDataSetResponseAbstract)Activator.CreateInstance(type, new object[] { true });

            Assert.Equal(matched, ds.Match(received));
            Assert.Equal(output, ds.Fields[0].Output);
            Assert.Equal(expected, ds.ToString());
        }
    }
}
