// Stand-in for Microsoft App Center's ErrorReport: a crash from a previous run with its platform details.
namespace Microsoft.AppCenter.Crashes
{
	public class ErrorReport
	{
		public string StackTrace { get; set; }

		public AndroidErrorDetails AndroidDetails { get; set; }

		public iOSErrorDetails iOSDetails { get; set; }
	}

	public class AndroidErrorDetails
	{
		public string ThreadName { get; set; }
	}

	public class iOSErrorDetails
	{
		public long AppProcessIdentifier { get; set; }

		public string ExceptionName { get; set; }

		public string ExceptionReason { get; set; }

		public string ReporterKey { get; set; }

		public string Signal { get; set; }
	}
}
