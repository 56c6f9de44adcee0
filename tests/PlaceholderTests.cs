using System;
using System.IO;
using System.Linq;
using GALSANIX.Classes.IbisDataSets;
using GALSANIX.Classes.Logger;
using Xunit;

namespace IBIS.Tests
{
    /// <summary>
    /// Placeholder shortcodes in a field value, resolved as the sender does before each send: the
    /// data set is refreshed and then turned into telegram text. The user-defined data set has one
    /// unbounded text field and no prefix, so its text is the field's output.
    /// </summary>
    public class PlaceholderTests
    {
        private static IbisDSUserDefined DataSet(string value)
        {
            var dataSet = new IbisDSUserDefined(true);
            dataSet.Fields[0].Value = value;
            return dataSet;
        }

        private static string Send(IbisDataSetAbstract dataSet)
        {
            dataSet.Refresh();
            return dataSet.ToString();
        }

        private static string SendTimes(IbisDataSetAbstract dataSet, int count)
        {
            return string.Join(",", Enumerable.Range(0, count).Select(_ => Send(dataSet)));
        }

        [Fact]
        public void Counter_CountsFromLowerToUpperBoundThenStartsOver()
        {
            Assert.Equal("Nr 5,Nr 6,Nr 7,Nr 5", SendTimes(DataSet("Nr <Counter=5;7>"), 4));
            // A lower bound of 0 is a count like any other.
            Assert.Equal("0,1,2,0", SendTimes(DataSet("<Counter=0;2>"), 4));
        }

        [Fact]
        public void TwoPlaceholdersOnOneLineAreBothResolved()
        {
            Assert.Equal("1 von A,2 von B", SendTimes(DataSet("<Counter=1;2> von <Stack=A;B>"), 2));
        }

        [Fact]
        public void Random_DrawsBothBoundsAndNothingOutside()
        {
            var dataSet = DataSet("<Random=1;3>");

            var drawn = Enumerable.Range(0, 300).Select(_ => Send(dataSet)).Distinct().OrderBy(value => value);

            Assert.Equal(new[] { "1", "2", "3" }, drawn);
        }

        [Fact]
        public void Stack_RotatesThroughItsValues()
        {
            Assert.Equal("A,B,C,A", SendTimes(DataSet("<Stack=A;B;C>"), 4));
        }

        [Theory]
        // The name in lower case still resolves, and the given culture is used.
        [InlineData("<date=dddd;en-US>", "Sunday,Monday,Tuesday,Wednesday,Thursday,Friday,Saturday")]
        // Without a culture, de-DE is used.
        [InlineData("<Date=dddd>", "Sonntag,Montag,Dienstag,Mittwoch,Donnerstag,Freitag,Samstag")]
        public void Date_ShowsTodayInFormatAndCulture(string value, string dayNames)
        {
            var dataSet = DataSet(value);
            string expected = dayNames.Split(',')[(int)DateTime.Now.DayOfWeek];

            Assert.Equal(expected, Send(dataSet));
        }

        [Fact]
        public void Date_WithUnknownCultureIsEmptyAndLogged()
        {
            Logger.SetLevel(LogLevel.Error);

            Assert.Equal("", Send(DataSet("<Date=dddd;!!>")));
            Assert.Contains("Date", Logger.Data[0].Message);
        }

        [Theory]
        // No line: the whole file.
        [InlineData("", "ABCDEFG\nHIJKLMN")]
        // A line alone.
        [InlineData(";2", "HIJKLMN")]
        // From the start column to the end of the line.
        [InlineData(";1;3", "CDEFG")]
        // From the start column to the end column, both inclusive.
        [InlineData(";1;2;4", "BCD")]
        // Columns beyond the line give empty text.
        [InlineData(";1;6;9", "")]
        // An end column before the start column shows the error instead of the text.
        [InlineData(";1;4;2", "'file' error: stop column '2' invalid.")]
        public void File_ShowsTheFileOrPartOfALine(string parameters, string expected)
        {
            string file = Path.GetTempFileName();
            try
            {
                File.WriteAllText(file, "ABCDEFG\nHIJKLMN");

                Assert.Equal(expected, Send(DataSet("<File=" + file + parameters + ">")));
            }
            finally
            {
                File.Delete(file);
            }
        }

        [Fact]
        public void File_ThatIsMissingShowsTheLoadError()
        {
            string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".txt");

            Assert.Equal("'file' error: load '" + file + "' failed.", Send(DataSet("<File=" + file + ">")));
        }

        [Fact]
        public void Comment_RendersEmpty()
        {
            Assert.Equal("AB", Send(DataSet("A<Comment=Notiz>B")));
        }

        [Fact]
        public void UnknownPlaceholder_StaysAsTyped()
        {
            Assert.Equal("A<Unbekannt=1>B", Send(DataSet("A<Unbekannt=1>B")));
        }
    }
}
