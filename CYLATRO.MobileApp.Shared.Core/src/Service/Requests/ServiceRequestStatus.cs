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
        Error,

        // Further names the callers use for the same states.
        None = Blank,
        Idle = Blank,
        Loading = Refreshing,
        Success = Loaded,
        Succeeded = Loaded
    }
}
