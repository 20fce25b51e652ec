/*
 * Builds a plain-text diagnostic report. The header lines come from application info, and the
 * current log file content follows them.
 */
using System.Globalization;
using System.Text;

namespace CYLATRO.MobileApp.Shared.Core.Logging;

/// <inheritdoc />
public class TracingContextProvider : ITracingContextProvider
{
    private readonly ILogManager _logManager;
    private readonly IApplicationInfo _applicationInfo;

    /// <inheritdoc />
    public TracingContextProvider(ILogManager logManager, IApplicationInfo applicationInfo)
    {
        _logManager = logManager ?? throw new ArgumentNullException(nameof(logManager));
        _applicationInfo = applicationInfo ?? throw new ArgumentNullException(nameof(applicationInfo));
    }

    /// <summary>
    ///     Hole den TracingKontext ohne Log
    /// </summary>
    /// <param name="builder"></param>
    protected virtual void FillBuilderWithTracingContextWithoutLog(StringBuilder builder)
    {
        // Each AppendFormat is followed by AppendLine, so every value sits on its own line.
        builder.AppendFormat("App Version: {0}", _applicationInfo.GetTechnicalVersion()).AppendLine();
        builder.AppendFormat("App Version History: {0}", _applicationInfo.GetVersionHistory()).AppendLine();
        builder.AppendFormat("Core Version: {0}", _applicationInfo.GetCoreLibraryVersion()).AppendLine();

        builder.AppendFormat("Device ID: {0}", _applicationInfo.GetDeviceIdentifier()).AppendLine();
        builder.AppendFormat("Modell: {0} ({1})", _applicationInfo.GetDeviceInfo(), _applicationInfo.GetOsVersion()).AppendLine();
        // This line uses the thread's current culture, not a culture passed in.
        builder.AppendFormat("Locale: {0}", CultureInfo.CurrentCulture.DisplayName).AppendLine();
        builder.AppendFormat("StartTime: {0}", _applicationInfo.StartTime).AppendLine();
        builder.AppendFormat("Platform: {0}", _applicationInfo.GetPlatform()).AppendLine();
    }

    /// <inheritdoc />
    public async Task<string> GetTracingContextAsync()
    {
        var builder = new StringBuilder();

        // Subclasses can override this hook to change the header lines. Anything they append still
        // comes before the "Log:" marker.
        FillBuilderWithTracingContextWithoutLog(builder);

        builder.AppendLine("Log:");

        // The log content is awaited last, so it always forms the tail of the report.
        builder.AppendLine(await _logManager.GetLogFileContentAsync());

        return builder.ToString();
    }
}
