/*
 * Adapts NLog to the app's logging interfaces. NLogManager builds the whole NLog configuration
 * once in its constructor: a file in the app's external files folder, written through an async
 * wrapper and receiving every level from Trace up. NLogLogger wraps a named NLog logger and writes
 * every message at Info level. The manager can also report the log file's path and read its text
 * back.
 */
using CYLATRO.MobileApp.Shared.Core.Logging;
using NLog;
using NLog.Config;
using NLog.Layouts;
using NLog.Targets;
using NLog.Targets.Wrappers;
using System;
using System.IO;
using System.Text;
using System.Threading.Tasks;
using Application = Android.App.Application;

namespace CYLATRO.MobileApp.Shared.Xamarin.Android
{
    public class NLogLogger : Core.Logging.ILogger
    {
        private readonly NLog.Logger _log;

        public NLogLogger(NLog.Logger log)
        {
            _log = log;
        }

        public void Log(string message, params object[] args)
        {
            // Every message is written at Info level, whatever its severity.
            _log.Info(message, args);
        }

        public void Log(Exception exception, string message, params object[] args)
        {
            // With no exception, the message-only overload is used instead.
            if (exception == null)
            {
                Log(message, args);
            }
            else
            {
                _log.Info(exception, message, args);
            }
        }
    }

    public class NLogManager : ILogManager
    {
        private const string FileTargetName = "file";
        private const string ConsoleTargetName = "console";

        private const string LayoutText = "${longdate} ${message} ${exception}";
        /// <summary>
        /// About 1 MB; once the file passes this size NLog archives it and keeps only one archive.
        /// </summary>
        private const int MaxFileSize = 1000000;

        private readonly string _logFileFolder;
        private readonly string _logFileName;

        public NLogManager(string logFileName)
        {
            _logFileName = logFileName ?? throw new ArgumentNullException(nameof(logFileName));

            var layout = Layout.FromString(LayoutText);

            var loggingConfiguration = new LoggingConfiguration();

            try
            {
                var fileTarget = new FileTarget { Layout = layout };
                // GetExternalFilesDir can return null, for example when external storage is
                // unavailable; in that case no target or rule is added and log calls write
                // nothing.
                _logFileFolder = Application.Context.GetExternalFilesDir(null)?.AbsolutePath;

                if (_logFileFolder != null)
                {
                    fileTarget.FileName = Layout.FromString(Path.Combine(_logFileFolder, _logFileName));
                    fileTarget.ArchiveAboveSize = MaxFileSize;
                    fileTarget.MaxArchiveFiles = 1;
                    fileTarget.ConcurrentWrites = false;
                    // The file stays open between writes, and each write comes from the single
                    // async wrapper thread.
                    fileTarget.KeepFileOpen = true;
                    fileTarget.OpenFileCacheTimeout = 30;
                    loggingConfiguration.AddTarget(FileTargetName, fileTarget);

                    // Queues up to 100 entries off the caller's thread; entries that arrive while
                    // the queue is full are dropped instead of blocking the caller.
                    var asyncWrapper = new AsyncTargetWrapper(fileTarget, 100, AsyncTargetWrapperOverflowAction.Discard);

                    var rule = new LoggingRule(loggerNamePattern: "*", minLevel: LogLevel.Trace,
                        asyncWrapper);
                    loggingConfiguration.LoggingRules.Add(rule);
                }
            }
            catch (Exception ex)
            {
                // Setup failures are only printed to the console, so the app keeps running without
                // file logging.
                Console.WriteLine(ex);
            }

            // Assigned outside the try, so NLog always receives a configuration, even one without
            // rules.
            global::NLog.LogManager.Configuration = loggingConfiguration;
        }

        public string GetLogFilePath()
        {
            if (_logFileFolder != null)
            {
                return Path.Combine(_logFileFolder, _logFileName);
            }

            // Without an external folder only the bare file name can be returned.
            return _logFileName;
        }

        /// <summary>
        /// Reads the whole file line by line; any error comes back as the exception's text instead
        /// of being thrown, so callers always receive a string.
        /// </summary>
        public async Task<string> GetLogFileContentAsync()
        {
            try
            {
                var file = new Java.IO.File(_logFileFolder, _logFileName);

                var text = new StringBuilder();

                var br = new Java.IO.BufferedReader(new Java.IO.FileReader(file));
                
                string line;
                while ((line = await br.ReadLineAsync()) != null)
                {
                    text.AppendLine(line);
                }
                br.Close();

                return text.ToString();
            }
            catch (Exception ex)
            {
                return ex.ToString();
            }
        }

        /// <summary>
        /// Each call wraps a fresh NLog logger; an empty name gives NLog's logger for that name.
        /// </summary>
        public Core.Logging.ILogger GetLog(string name = "")
        {
            return new NLogLogger(global::NLog.LogManager.GetLogger(name));
        }
    }
}
