/*
 * Lists the modes for sending bug reports, as held by ISettingsData.BugReportSendMode.
 */
namespace CYLATRO.MobileApp.Shared.Core.Model
{
    public enum BugReportSendMode
    {
        Ask,
        Auto,
        Never
    }
}
