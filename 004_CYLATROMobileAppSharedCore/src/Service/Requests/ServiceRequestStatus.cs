namespace CYLATRO.MobileApp.Shared.Core.Service.Requests
{
    /// <summary>
    /// Request lifecycle: Blank before loading, then Refreshing, then Loaded or Error.
    /// </summary>
    public enum ServiceRequestStatus
    {
        Blank,
        Refreshing,
        Loaded,
        Error
    }
}
