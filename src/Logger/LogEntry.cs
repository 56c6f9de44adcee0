/*
 * One log record holds its level, its message, optional data, the time it was made, and the class
 * and method that asked for it. The caller is found by walking the current stack to the first
 * method whose declaring type lies outside this logging namespace.
 */
using GALSANIX.Properties;
using System;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Xml.Serialization;

namespace GALSANIX.Classes.Logger
{
    [Serializable]
    public class LogEntry
    {
        private static readonly string Namespace = typeof(LogEntry).Namespace;

        public string CallerClass { get; set; }
        public string CallerMethod { get; set; }
        public DateTime Date { get; set; }
        public LogLevel Level { get; set; }

        [XmlIgnore]
        public string LocalizedLevel => Resources.ResourceManager.GetString($"LOG_LEVEL_{Level.ToString().ToUpper()}");

        public string Message { get; set; }
        public object Data { get; set; }

        public LogEntry()
        {
            MethodBase caller = GetCaller();
            CallerClass = caller.DeclaringType?.FullName;
            CallerMethod = caller.Name;
            Date = DateTime.Now;
        }

        public LogEntry(string message, LogLevel level = LogLevel.Info, object data = null) : this()
        {
            Level = level;
            Message = message;
            Data = data;
        }

        private static MethodBase GetCaller()
        {
            StackFrame[] stacktrace = new StackTrace().GetFrames();

            // Frames whose type's full name contains this namespace are skipped, which passes over
            // this constructor and the Logger methods; a call from a trigger's PrepareTask
            // therefore records that trigger class and PrepareTask.
            return stacktrace?.Select(frame => frame.GetMethod()).FirstOrDefault(method => method.DeclaringType?.FullName != null && !method.DeclaringType.FullName.Contains(Namespace));
        }
    }
}
