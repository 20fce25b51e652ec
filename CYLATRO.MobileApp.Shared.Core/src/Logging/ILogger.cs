/*
 * Logs a message with arguments, optionally together with an exception.
 */
using System;

namespace CYLATRO.MobileApp.Shared.Core.Logging
{
    public interface ILogger
    {
        void Log(string message, params object[] args);

        void Log(Exception exception, string message, params object[] args);
    }
}
