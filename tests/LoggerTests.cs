using System;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using GALSANIX.Classes.Logger;
using Xunit;

namespace IBIS.Tests
{
    /// <summary>
    /// The static Logger shared by the whole program. Each test starts without entries and, at
    /// its end, turns the log file off, restores the levels and clears the entries.
    /// </summary>
    public class LoggerTests : IDisposable
    {
        private readonly LogLevel _levels = Logger.LogLevels;

        public LoggerTests()
        {
            Logger.Data.Clear();
        }

        public void Dispose()
        {
            Logger.SetLogFile("");
            Logger.SetLevel(this._levels);
            Logger.Data.Clear();
        }

        [Fact]
        public void Add_KeepsOnlyLevelsWhoseBitIsSetNewestFirst()
        {
            // Levels that are not neighbours: a threshold instead of the bits would keep those between.
            Logger.SetLevel(LogLevel.Info | LogLevel.Error);

            Logger.Debug("Debug");
            Logger.Info("Info");
            Logger.Success("Success");
            Logger.Warning("Warning");
            Logger.Error("Error");
            Logger.Fatal("Fatal");

            Assert.Equal("Error,Info", string.Join(",", Logger.Data.Select(entry => entry.Message)));
        }

        // Characters XML forbids are dropped; one above 0xFFFF, held as a surrogate pair, stays.
        [Fact]
        public void Add_DropsCharactersXmlForbidsButKeepsSurrogatePairs()
        {
            Logger.SetLevel(LogLevel.Info);

            Logger.Info("Linie\u0001 7 \U0001F68C");

            Assert.Equal("Linie 7 \U0001F68C", Logger.Data[0].Message);
        }

        [Fact]
        public void SetLogFile_StartsFreshFileAndWritesEachEntryUntilTurnedOff()
        {
            string file = Path.GetTempFileName();
            try
            {
                File.WriteAllText(file, "<LogEntry><Message>Alt</Message></LogEntry>");
                Logger.SetLevel(LogLevel.Info);

                Logger.SetLogFile(file);
                Logger.Info("Erster");
                Logger.Info("Zweiter");
                Logger.SetLogFile("");
                Logger.Info("Dritter");

                // The file is a series of entry fragments, so it is read inside a root element.
                var messages = XElement.Parse("<Log>" + File.ReadAllText(file) + "</Log>").Elements().Select(entry => (string)entry.Element("Message"));
                Assert.Equal(new[] { "Erster", "Zweiter" }, messages);
            }
            finally
            {
                File.Delete(file);
            }
        }
    }
}
