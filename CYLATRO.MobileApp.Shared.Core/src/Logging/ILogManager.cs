using System.Threading.Tasks;

namespace CYLATRO.MobileApp.Shared.Core.Logging
{
    /// <summary>
    /// Hands out loggers and access to the log file.
    /// </summary>
    public interface ILogManager
    {
        /// <summary>
        /// An empty name is the default log.
        /// </summary>
        ILogger GetLog(string name = "");

        string GetLogFilePath();

        /// <summary>
        /// Gets the current content of log file asynchronous.
        /// </summary>
        /// <returns>Content as string</returns>
        Task<string> GetLogFileContentAsync();
    }
}
