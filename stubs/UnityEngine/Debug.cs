// Stand-in for UnityEngine.Debug: log lines to standard output, raising Application.logMessageReceived.
using System;

namespace UnityEngine
{
    public static class Debug
    {
        public static void Log(object message) { Write(LogType.Log, message); }
        public static void LogError(object message) { Write(LogType.Error, message); }
        public static void LogException(Exception exception) { Write(LogType.Exception, exception); }

        /// <summary>
        /// Prints to standard output, putting "[Error]" or "[Exception]" before non-Log lines,
        /// where Unity writes to its own console.
        /// </summary>
        static void Write(LogType type, object message)
        {
            string text = message == null ? "Null" : message.ToString();
            string trace = message is Exception e ? e.StackTrace ?? "" : "";
            Console.WriteLine(type == LogType.Log ? text : "[" + type + "] " + text);
            Application.RaiseLog(text, trace, type);
        }
    }
}
