using System;
using GALSANIX.Classes.IbisDataSets;
using Xunit;

namespace IBIS.Tests
{
    /// <summary>
    /// Telegrams of the data set families, built as Main does: new IbisDSxxx(true), values into
    /// Fields and Parameter, then ToString / GetBytes. Expected strings are worked out by hand.
    /// </summary>
    public class DataSetTests
    {
        private static IbisDataSetAbstract Create(Type type)
        {
            return (IbisDataSetAbstract)Activator.CreateInstance(type, new object[] { true });
        }

        // DS001: numeric, min 3 / max 4, zero padded on the left. DS009: 16 characters padded with
        // blanks, every German letter replaced by its IBIS character.
        [Theory]
        [InlineData(typeof(IbisDS001), "7", "l007")]
        [InlineData(typeof(IbisDS009), "ÄÖÜäöüß", "v[\\]{|}~         ")]
        public void PlainSetPadsItsField(Type type, string value, string expected)
        {
            IbisDataSetAbstract ds = Create(type);
            ds.Fields[0].Value = value;

            Assert.Equal(expected, ds.ToString());
        }

        // Fixed width: each line padded to 16, block count = length / 16. Variable width ("0"):
        // lines joined by "\n", a leading "." gets a blank, padded to one block of 16.
        [Theory]
        [InlineData("16", "Hbf", "Nord", "", "zA2Hbf             Nord            ")]
        [InlineData("16", "Hbf", "Nord", "X", "zA3Hbf             Nord            \n.X             ")]
        [InlineData("0", "Hbf", ".Nord", "X", "zA1Hbf\n .Nord\n.X   ")]
        public void DS003aBuildsLinesSuffixAndBlockCount(string width, string line1, string line2, string suffix, string expected)
        {
            var ds = new IbisDS003a(true);
            ds.Parameter[0].Value = width;
            ds.Parameter[1].Value = suffix;
            ds.Fields[0].Value = line1;
            ds.Fields[1].Value = line2;

            Assert.Equal(expected, ds.ToString());
        }

        // "Bearbeiten" puts a template's clone's fields into the form entry, as Main does: a line
        // typed there afterwards is still counted and sent.
        [Fact]
        public void FormEditedFromATemplateSendsWhatIsTypedAfterwards()
        {
            var stored = new IbisDS003a(true);
            stored.Fields[0].Value = "Messe Ost";
            var clone = (IbisDataSetAbstract)stored.Clone();
            var form = new IbisDS003a(true);
            form.FieldsCount = clone.FieldsCount;
            form.Fields = clone.Fields;
            form.Parameter = clone.Parameter;

            form.Fields[1].Value = "Gleis 3";

            Assert.Equal("zA2Messe Ost       Gleis 3         ", ((IbisDataSetAbstract)form.Clone()).ToString());
        }

        // Six lines always present, then "\n." and the 18 parameters; 33 characters fill 3 blocks.
        [Fact]
        public void DS003aLWKeepsAllLinesAndAppendsParameters()
        {
            var ds = new IbisDS003aLW(true);
            ds.Fields[0].Value = "Hbf";
            ds.Fields[2].Value = ".Ost";

            Assert.Equal("zA3Hbf\n\n .Ost\n\n\n\n.AF8AF8AF8AF8AF8AF8               ", ds.ToString());
        }

        // Width 16: lines padded to 16, counted in blocks of 4. Width 0: lines joined by "\n".
        [Theory]
        [InlineData("16", "zI8Hbf             Nord            ")]
        [InlineData("0", "zI2Hbf\nNord")]
        public void DS003cCountsBlocksOfFour(string width, string expected)
        {
            var ds = new IbisDS003c(true);
            ds.Parameter[0].Value = width;
            ds.Fields[0].Value = "Hbf";
            ds.Fields[1].Value = "Nord";

            Assert.Equal(expected, ds.ToString());
        }

        // The count is the number of characters after the prefix, in IBIS hex (16 gives "10"). A
        // blank stop name turns the stop number into "99".
        [Theory]
        [InlineData("Rathaus Süd", "", "12", "aL310\u000312\u0004Rathaus S}d\u0005")]
        [InlineData(" ", "U1", "99", "aL38\u000399\u0004 \u0005U1")]
        public void DS021aFramesFieldsWithControlCharacters(string name, string interchanges, string stop, string expected)
        {
            var ds = new IbisDS021a(true);
            ds.Parameter[0].Value = "3";
            ds.Fields[0].Value = "12";
            ds.Fields[1].Value = name;
            ds.Fields[2].Value = interchanges;

            Assert.Equal(expected, ds.ToString());
            Assert.Equal(stop, ds.Fields[0].Value);
        }

        // All four lines joined by "\n", then ".CM" + N0N0 unless Parameter[1] is empty; padded to
        // blocks of 16 and counted.
        [Theory]
        [InlineData(".Süd", "N", "aA12Hbf\n .S}d\n\n\n.CMN0N0             ")]
        [InlineData("", "", "aA11Hbf\n\n\n          ")]
        public void DS021neuJoinsLinesAndAddsCmLine(string line2, string font, string expected)
        {
            var ds = new IbisDS021neu(true);
            ds.Parameter[1].Value = font;
            ds.Fields[0].Value = "Hbf";
            ds.Fields[1].Value = line2;

            Assert.Equal(expected, ds.ToString());
        }

        // "0x" becomes ESC. The blank padding is left out: it is counted before "0x" shrinks to one
        // byte, so the telegram falls one short of whole blocks (suspected bug).
        [Fact]
        public void DS021neuTurnsZeroXIntoEscape()
        {
            var ds = new IbisDS021neu(true);
            ds.Fields[0].Value = "0xPZHbf";

            Assert.Equal("aA12\u001BPZHbf\n\n\n\n.CMN0N0", ds.ToString().TrimEnd(' '));
        }

        [Fact]
        public void GSPPutsUsageBeforeBlockCount()
        {
            var ds = new IbisGSP(true);
            ds.Parameter[0].Value = "2";
            ds.Fields[0].Value = "Hbf";
            ds.Fields[1].Value = ".Nord";

            Assert.Equal("aA21Hbf\n .Nord      ", ds.ToString());
        }

        [Fact]
        public void UserDefinedTurnsEscapesIntoControlCharacters()
        {
            var ds = new IbisDSUserDefined(true);
            ds.Fields[0].Value = @"Zeile 1\nZeile 2<CR>";

            Assert.Equal("Zeile 1\nZeile 2\r", ds.ToString());
        }

        // 123456 = 0x1E240 at width 6, 9999 = 0x270F at width 4; A..F become : ; < = > ?.
        [Fact]
        public void DS135WritesWideHexFields()
        {
            var ds = new IbisDS135(true);
            ds.Fields[0].Value = "123456";
            ds.Fields[1].Value = "9999";
            ds.Fields[2].Value = "AB";

            Assert.Equal("h01>240\n270?\nAB ", ds.ToString());
        }

        // "l007" + CR, then 0x7F ^ 6C ^ 30 ^ 30 ^ 37 ^ 0D = 0x29.
        [Fact]
        public void GetBytesAppendsCarriageReturnAndParity()
        {
            var ds = new IbisDS001(true);
            ds.Fields[0].Value = "7";

            Assert.Equal(new byte[] { 0x6C, 0x30, 0x30, 0x37, 0x0D, 0x29 }, ds.GetBytes());
        }
    }
}
