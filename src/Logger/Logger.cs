/*
 * A static log that is kept in memory with the newest entry first and can also be written to a
 * file. Each level method goes through Add. Add drops entries whose level is not among the enabled
 * flags, makes the message valid XML and inserts the entry at the top of Data. When a file name is
 * set, Add also appends the entry to that file as an XML fragment. Create registers Data with the
 * shared singleton.
 */
using GALSANIX.Classes.Extensions;
using GALSANIX.Classes.Singletons;
using System.Collections.ObjectModel;
using System.IO;
using System.Text;
using System.Xml;
using System.Xml.Serialization;

namespace GALSANIX.Classes.Logger
{
    public static class Logger
    {
        public static ObservableCollection<LogEntry> Data { get; } = new ObservableCollection<LogEntry>();
        /// <summary>
        /// Add keeps an entry only when all of its level's flags are set here; SetLevel replaces
        /// the whole set.
        /// </summary>
        public static LogLevel LogLevels = LogLevel.Off;
        private static string FileLog = "";

        public static void Create()
        {
            Singleton.Instance.AddObject(Data);
        }

        public static void SetLevel(LogLevel level)
        {
            LogLevels = level;
        }

        public static void SetLogFile(string filename = "")
        {
            FileLog = filename;

            if (!string.IsNullOrEmpty(FileLog))
            {
                // Any existing file is removed, so the file starts empty and later entries are
                // appended to it.
                File.Delete(FileLog);
            }
        }

        public static void Debug(string message, object data = null)
        {
            Add(message, LogLevel.Debug, data);
        }

        public static void Info(string message, object data = null)
        {
            Add(message, LogLevel.Info, data);
        }

        public static void Success(string message, object data = null)
        {
            Add(message, LogLevel.Success, data);
        }

        public static void Warning(string message, object data = null)
        {
            Add(message, LogLevel.Warning, data);
        }

        public static void Error(string message, object data = null)
        {
            Add(message, LogLevel.Error, data);
        }

        public static void Fatal(string message, object data = null)
        {
            Add(message, LogLevel.Fatal, data);
        }

        private static void Add(string message, LogLevel level = LogLevel.Info, object data = null)
        {
            if (!LogLevels.HasFlag(level))
            {
                return;
            }

            LogEntry logEntry = new LogEntry(message.ToValidXmlString(), level, data);
            // Index 0 keeps the newest entry at the top.
            Data.Insert(0, logEntry);

            UpdateFile(logEntry);
        }

        private static void UpdateFile(LogEntry logEntry)
        {
            if (string.IsNullOrEmpty(FileLog))
            {
                return;
            }

            var xml = new XmlSerializer(logEntry.GetType());
            var settings = new XmlWriterSettings
            {
                Indent = true,
                OmitXmlDeclaration = true,
                Encoding = Encoding.UTF8
            };

            // The file is reopened for appending on each entry, and the XML declaration is left
            // out so that entries can follow one another in one file.
            using (StreamWriter writer = new StreamWriter(FileLog, true))
            using (XmlWriter sw = XmlWriter.Create(writer, settings))
            {
                // Count already includes this entry, so a line break goes before it whenever it is
                // not the only entry in memory.
                if (Data.Count > 1)
                {
                    writer.Write(writer.NewLine);
                }

                xml.Serialize(sw, logEntry);
            }
        }
    }
}
