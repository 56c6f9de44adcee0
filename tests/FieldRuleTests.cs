using System;
using GALSANIX.Classes.IbisDataSets;
using GALSANIX.Classes.IbisFields;
using GALSANIX.Properties;
using Xunit;

namespace IBIS.Tests
{
    /// <summary>
    /// The input rules the form shows next to a field: Error as set by the field classes and by
    /// the checks of DS003a and DS003aLW.
    /// </summary>
    public class FieldRuleTests
    {
        private static string Text(string name, object argument = null)
        {
            return name == null ? "" : string.Format(Resources.ResourceManager.GetString(name, Resources.Culture), argument);
        }

        // Too long text is flagged and cut to the maximum; a numeric field has its own message.
        [Theory]
        [InlineData(typeof(IbisDS009), "ABCDEFGHIJKLMNOPQ", nameof(Resources.IBIS_DATASET_ERROR_STRING_TOO_LONG), 16, "vABCDEFGHIJKLMNOP")]
        [InlineData(typeof(IbisDS001), "12345", nameof(Resources.IBIS_DATASET_ERROR_NUMBER_TOO_LONG), 4, "l1234")]
        public void TooLongValueIsFlaggedAndCut(Type type, string value, string error, int maxLength, string expected)
        {
            var ds = (IbisDataSetAbstract)Activator.CreateInstance(type, new object[] { true });
            ds.Fields[0].Value = value;

            Assert.Equal(Text(error, maxLength), ds.Fields[0].Error);
            Assert.True(ds.Fields[0].IsInvalid);
            Assert.Equal(expected, ds.ToString());
        }

        // A hex field takes decimal input (DS135), a numeric one digits (DS001), and DS012a is
        // limited to 'A' and 'E'. Text that is flagged is still sent as typed.
        [Theory]
        [InlineData(typeof(IbisDS135), "1A", nameof(Resources.IBIS_DATASET_ERROR_HEX_INVALID_CHARACTERS))]
        [InlineData(typeof(IbisDS001), "7a", nameof(Resources.IBIS_DATASET_ERROR_STRING_INVALID_CHARACTERS))]
        [InlineData(typeof(IbisDS012a), "X", nameof(Resources.IBIS_DATASET_ERROR_STRING_LTD_INVALID_CHARACTERS))]
        [InlineData(typeof(IbisDS012a), "E", null)]
        public void InvalidCharactersAreFlagged(Type type, string value, string error)
        {
            var ds = (IbisDataSetAbstract)Activator.CreateInstance(type, new object[] { true });
            IbisFieldAbstract field = ds.Fields[0];
            field.Value = value;

            Assert.Equal(Text(error, "AE"), field.Error);
            Assert.Equal(error != null, field.IsInvalid);
            Assert.Contains(value, ds.ToString());
        }

        // The line-length check of DS003a applies only to a fixed width.
        [Theory]
        [InlineData("16", "Hauptbahnhof Ost", null)]
        [InlineData("16", "Hauptbahnhof Nord", nameof(Resources.IBIS_DATASET_ERROR_DS003A_LENGTH))]
        [InlineData("0", "Hauptbahnhof Nord", null)]
        public void DS003aFlagsLinesLongerThanWidth(string width, string line, string error)
        {
            var ds = new IbisDS003a(true);
            ds.Parameter[0].Value = width;
            ds.Fields[0].Value = line;

            Assert.Equal(Text(error), ds.Fields[0].Error);
            Assert.Equal("", ds.Fields[1].Error);
        }

        // Text in the second line of a pair makes the "F" of both lines an error; a line whose
        // parameter is no longer "F" is cleared.
        [Theory]
        [InlineData(1, -1, 1, 4)]
        [InlineData(1, 1, -1, 4)]
        public void DS003aLWFlagsMultiLineParameters(int line, int changed, int first, int second)
        {
            var ds = new IbisDS003aLW(true);
            ds.Fields[line].Value = "Nord";
            if (changed >= 0)
            {
                ds.Parameter[changed].Value = "A";
            }

            for (int i = 0; i < ds.Parameter.Count; i++)
            {
                string expected = i == first ? Resources.IBIS_DATASET_ERROR_DS003ALW_MULTILINE_1
                    : i == second ? Resources.IBIS_DATASET_ERROR_DS003ALW_MULTILINE_2 : "";
                Assert.Equal(expected, ds.Parameter[i].Error);
            }
        }
    }
}
