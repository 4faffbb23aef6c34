using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using log4net;
using log4net.Appender;
using log4net.Core;
using log4net.Layout;
using log4net.Repository.Hierarchy;

namespace JalvaTec.tormeTro.Host.Infra.Framework.Logger
{
    /// <summary>
    /// One logger per LogType, each writing to its own file WorkFolder\Traces\&lt;LogType&gt;.log.
    /// The file is opened only while a line is written, so several services can log to the same
    /// file.
    /// </summary>
    public sealed class Logger
    {
        private const string WORK_FOLDER_KEY = @"SOFTWARE\JalvaTec";
        private const string WORK_FOLDER_VALUE = "WorkFolder";
        private const string TRACES_FOLDER = "Traces";
        private const string LAYOUT_PATTERN = "%date [%thread] %-5level - %message%newline";

        private static readonly object Sync = new object();
        private static readonly Dictionary<LogType, Logger> Loggers = new Dictionary<LogType, Logger>();

        private readonly ILog _log;

        private Logger(ILog log)
        {
            _log = log;
        }

        /// <summary>
        /// Without a LogType the Host log is used.
        /// </summary>
        public static Logger GetLogger()
        {
            return GetLogger(LogType.Host);
        }

        /// <summary>
        /// The same instance is returned for the same LogType, so its file appender is set up
        /// once per process.
        /// </summary>
        public static Logger GetLogger(LogType logType)
        {
            lock (Sync)
            {
                Logger logger;
                if (!Loggers.TryGetValue(logType, out logger))
                {
                    logger = new Logger(CreateLog(logType));
                    Loggers.Add(logType, logger);
                }

                return logger;
            }
        }

        #region Log methods

        public void Debug(object message)
        {
            _log.Debug(message);
        }

        public void DebugFormat(string format, params object[] args)
        {
            _log.DebugFormat(format, args);
        }

        public void Info(object message)
        {
            _log.Info(message);
        }

        public void InfoFormat(string format, params object[] args)
        {
            _log.InfoFormat(format, args);
        }

        public void WarnFormat(string format, params object[] args)
        {
            _log.WarnFormat(format, args);
        }

        public void Error(object message)
        {
            _log.Error(message);
        }

        public void ErrorFormat(string format, params object[] args)
        {
            _log.ErrorFormat(format, args);
        }

        #endregion

        #region Helper Methods

        private static ILog CreateLog(LogType logType)
        {
            var assembly = typeof(Logger).Assembly;
            var hierarchy = (Hierarchy)LogManager.GetRepository(assembly);
            var name = typeof(Logger).FullName + "." + logType;

            var layout = new PatternLayout(LAYOUT_PATTERN);
            layout.ActivateOptions();

            var appender = new RollingFileAppender
            {
                Name = name,
                File = GetLogFilePath(logType),
                AppendToFile = true,
                Encoding = new UTF8Encoding(false),
                RollingStyle = RollingFileAppender.RollingMode.Size,
                MaximumFileSize = "10MB",
                MaxSizeRollBackups = 10,
                StaticLogFileName = true,
                LockingModel = new FileAppender.MinimalLock(),
                Layout = layout
            };
            appender.ActivateOptions();

            var log = (log4net.Repository.Hierarchy.Logger)hierarchy.GetLogger(name);
            log.Additivity = false;
            log.Level = Level.All;
            log.AddAppender(appender);
            hierarchy.Configured = true;

            return LogManager.GetLogger(assembly, name);
        }

        /// <summary>
        /// The folder is the registry WorkFolder (HKLM\SOFTWARE\JalvaTec), read when the LogType is
        /// first used; without one the Traces folder sits beside the application.
        /// </summary>
        private static string GetLogFilePath(LogType logType)
        {
            return Path.Combine(GetWorkFolder(), TRACES_FOLDER, logType + ".log");
        }

        private static string GetWorkFolder()
        {
            using (var key = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(WORK_FOLDER_KEY))
            {
                var workFolder = key?.GetValue(WORK_FOLDER_VALUE) as string;
                return string.IsNullOrWhiteSpace(workFolder) ? AppDomain.CurrentDomain.BaseDirectory : workFolder;
            }
        }

        #endregion
    }
}
