namespace CYLATRO.MobileApp.Shared.Core.Diagnostics
{
    /// <summary>
    /// Shows the suggested solution for a diagnostics result reached from the feedback page.
    /// </summary>
    public interface IFeedbackHandler : IDiagnosticsHandler
    {
    }
}
