// Stand-in for Microsoft App Center Crashes: no crash is stored or sent, so there is never a report from a previous run to hand to ShouldProcessErrorReport.
namespace Microsoft.AppCenter.Crashes
{
	public delegate bool ShouldProcessErrorReportCallback(ErrorReport report);

	public static class Crashes
	{
		/// <summary>Asked once per stored report whether to send it; the stand-in stores none.</summary>
		public static ShouldProcessErrorReportCallback ShouldProcessErrorReport { get; set; }
	}
}
