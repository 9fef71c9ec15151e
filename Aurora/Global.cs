using System;
using System.IO;
using NLog;
using NLog.Config;
using NLog.Targets;
using Aurora.Profiles;

namespace Aurora
{
    /// <summary>
    /// Process-wide state of the program. Holds no WPF type in its signatures, so it loads where WPF
    /// does not run.
    /// </summary>
    public static class Global
    {
        private const string AppFolderName = "ZLightSpace";
        private const string LogsFolderName = "Logs";
        /// <summary>
        /// The UI's session log; the UI writes its first line before Initialize.
        /// </summary>
        private const string UILogFileName = "ZENRATRAZLumen.Log";
        private const string BackgroundLogFileName = "ZENRATRAZLumen_Background.Log";

        /// <summary>
        /// Null until Initialize has run.
        /// </summary>
        public static Logger logger;

        /// <summary>
        /// Set before Initialize: it decides which log file this process writes.
        /// </summary>
        public static bool IsUI { get; set; }

        /// <summary>
        /// True when the background process drives the devices and this process hands it the
        /// lighting through shared memory.
        /// </summary>
        public static bool UsingSharedMemory { get; set; }

        /// <summary>
        /// The main window's root grid, kept as object so this class needs no WPF.
        /// </summary>
        public static object MainGrid { get; set; }

        /// <summary>
        /// Set while the engine runs (ProjectAurora.Run to Exit).
        /// </summary>
        public static LightingStateManager LightingStateManager { get; set; }

        /// <summary>
        /// Makes the app data folder and its Logs folder (under the user's roaming application data)
        /// and points the logger at this process's log file there. Running it again sets the logger
        /// up anew.
        /// </summary>
        public static void Initialize()
        {
            string appDataDirectory = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData, Environment.SpecialFolderOption.DoNotVerify), AppFolderName);
            string logsDirectory = Path.Combine(appDataDirectory, LogsFolderName);
            Directory.CreateDirectory(appDataDirectory);
            Directory.CreateDirectory(logsDirectory);

            var fileTarget = new FileTarget("file")
            {
                FileName = Path.Combine(logsDirectory, IsUI ? UILogFileName : BackgroundLogFileName),
                Layout = "[${longdate}] [${level:uppercase=true}] ${message}",
                KeepFileOpen = false
            };
            var configuration = new LoggingConfiguration();
            configuration.AddRule(LogLevel.Debug, LogLevel.Fatal, fileTarget);
            LogManager.Configuration = configuration;
            logger = LogManager.GetLogger(IsUI ? "ZLS_UI" : "ZLS_Background");
        }

        public static void LogLine(Logger log, string line)
        {
            log?.Info(line);
        }
    }
}
