// Stand-in for UnityEngine.Application and SystemInfo: the paths and platform the player sets, the log event, Quit.
using System;

namespace UnityEngine
{
    public enum RuntimePlatform
    {
        OSXEditor = 0,
        OSXPlayer = 1,
        WindowsPlayer = 2,
        WindowsEditor = 7,
        IPhonePlayer = 8,
        Android = 11,
    }

    public enum LogType { Error = 0, Warning = 2, Log = 3, Exception = 4 }

    public static class Application
    {
        public delegate void LogCallback(string condition, string stackTrace, LogType type);

        public static event LogCallback logMessageReceived;

        public static string dataPath { get; internal set; } = "";
        public static string persistentDataPath { get; internal set; } = "";
        public static RuntimePlatform platform { get; internal set; } = RuntimePlatform.WindowsPlayer;
        public static bool isEditor
        {
            get { return platform == RuntimePlatform.WindowsEditor || platform == RuntimePlatform.OSXEditor; }
        }
        /// <summary>
        /// This stub gives a fixed value, while Unity gives the version set in the player settings.
        /// </summary>
        public static string version { get; } = "1.0.0";
        public static int targetFrameRate { get; set; } = -1;

        public static void Quit() { EngineHost.quitRequested = true; }

        /// <summary>
        /// This stub only prints the address, while Unity hands it to the system to open.
        /// </summary>
        public static void OpenURL(string url) { Console.WriteLine("[Application.OpenURL] " + url); }

        static bool sInLogEvent;

        // A log line written by a listener itself is printed but not handed back to the listeners.
        internal static void RaiseLog(string condition, string stackTrace, LogType type)
        {
            if (sInLogEvent)
                return;
            sInLogEvent = true;
            try
            {
                logMessageReceived?.Invoke(condition, stackTrace, type);
            }
            finally
            {
                sInLogEvent = false;
            }
        }
    }

    public static class SystemInfo
    {
        public static string deviceModel { get { return Environment.OSVersion.ToString(); } }
        public static string deviceUniqueIdentifier { get { return Environment.MachineName + "-" + Environment.UserName; } }
        public static string graphicsDeviceName { get { return "Null Device"; } }
        public static int graphicsMemorySize { get { return 0; } }
    }
}
