using GALSANIX.Classes.IbisDataSets;
using Xunit;

namespace IBIS.Tests
{
    public class SmokeTests
    {
        [Fact]
        public void LineNumber()
        {
            var ds = new IbisDS001(true);
            ds.Fields[0].Value = "7";
            Assert.Equal("l007", ds.ToString());
            Assert.Equal("Zielanzeigen", ds.Categories[1]);
        }
    }
}
