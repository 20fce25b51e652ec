/*
 * Exposes the inherited diagnostics display under the feedback interface and adds no behaviour of
 * its own.
 */
using CYLATRO.MobileApp.Shared.Core;
using CYLATRO.MobileApp.Shared.Core.Diagnostics;
using CYLATRO.MobileApp.Shared.Core.Localization;

namespace CYLATRO.WMS.MobileApp.Diagnostics
{
	public class FeedbackHandler : DiagnosticsHandler, IFeedbackHandler
	{
		public FeedbackHandler(ILocalizationProvider localizationProvider, IAlertService alertService, IShareService shareService) : base(localizationProvider, alertService, shareService)
		{
		}
	}
}
