/*
 * Builds bug reports from crash data and sends them through one service request object, or writes
 * crash data to the log as JSON. SendCrashInformation chains the two steps: it creates the report
 * asynchronously, then hands it to SendBugReport in a continuation on the default scheduler,
 * without the caller awaiting either step.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Threading.Tasks;
using Newtonsoft.Json;
using CYLATRO.MobileApp.Shared.Core.Localization;
using CYLATRO.MobileApp.Shared.Core.Logging;
using CYLATRO.WMS.MobileApp.Service.Requests.Diagnostics;
using CYLATRO.MobileApp.Shared.Core;
using CYLATRO.MobileApp.Shared.Core.Diagnostics;
using CYLATRO.MobileApp.Shared.Core.Model.Diagnostics;
using CYLATRO.MobileApp.Shared.Core.Utils;

namespace CYLATRO.WMS.MobileApp.Diagnostics
{
	public class BugReportHandler : DiagnosticsHandler, IBugReportHandler
	{
		private readonly ITracingContextProvider _tracingContextProvider;
		private readonly ILogger _logger;

		public BugReportHandler(ILocalizationProvider localizationProvider,
			IAlertService alertService,
			IShareService shareService,
			ISendBugReportServiceRequest sendBugReportServiceRequest,
			ITracingContextProvider tracingContextProvider,
			ILogger logger)
			: base(localizationProvider, alertService, shareService)
		{
			SendBugReportServiceRequest = sendBugReportServiceRequest ?? throw new ArgumentNullException(nameof(sendBugReportServiceRequest));
			_tracingContextProvider = tracingContextProvider ?? throw new ArgumentNullException(nameof(tracingContextProvider));
			_logger = logger ?? throw new ArgumentNullException(nameof(logger));
		}
		
		public ISendBugReportServiceRequest SendBugReportServiceRequest { get; }
		
		public async Task<BugReport> CreateBugReportAsync(CrashInformation crashInformation, string message = null)
		{
			var bugReport = new BugReport()
			{
				UserMessage = message,
				StackTrace = crashInformation.StackTrace,
				AdditionalInformation = crashInformation.AdditionalInformation
			};
			
			// If the tracing context can't be read, the report is still built, with the exception
			// text stored as its context instead, so a returned report carries one or the other.
			try
			{
				bugReport.Context = await _tracingContextProvider.GetTracingContextAsync();
			}
			catch (Exception exception)
			{
				bugReport.Context = exception.ToString();
			}

			return bugReport;
		}

		public void SendBugReport(BugReport bugReport)
		{
			// The report is assigned before Refresh so that the request runs with this report, and
			// since the request object is held for the handler's lifetime, each call replaces the
			// previous report.
			SendBugReportServiceRequest.BugReport = bugReport;
			SendBugReportServiceRequest.Refresh();
		}

		public void SendCrashInformation(CrashInformation crashInformation)
		{
			// Create and send bug report
			CreateBugReportAsync(crashInformation)
				.ContinueWith(t => SendBugReport(t.Result), TaskScheduler.Default)
				.FireAndForget(_logger);
		}

		public void LogCrashInformation(CrashInformation crashInformation)
		{
			// Serializes the whole crash object with Newtonsoft.Json and writes it to the logger,
			// with no network request.
			var json = JsonConvert.SerializeObject(crashInformation);
			_logger.Log(json);
		}
	}
}
