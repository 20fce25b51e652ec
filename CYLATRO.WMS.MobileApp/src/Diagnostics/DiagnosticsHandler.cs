/*
 * Shows a diagnostics result to the user as one alert built from localized texts, and offers a
 * button that opens a linked URL when the result has one.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CYLATRO.MobileApp.Shared.Core;
using CYLATRO.MobileApp.Shared.Core.Diagnostics;
using CYLATRO.MobileApp.Shared.Core.Localization;
using CYLATRO.MobileApp.Shared.Core.Model.Diagnostics;

namespace CYLATRO.WMS.MobileApp.Diagnostics
{
	public abstract class DiagnosticsHandler : IDiagnosticsHandler
	{
		private readonly ILocalizationProvider _localizationProvider;
		private readonly IAlertService _alertService;
		private readonly IShareService _shareService;

		protected DiagnosticsHandler(ILocalizationProvider localizationProvider, IAlertService alertService, IShareService shareService)
		{
			_localizationProvider = localizationProvider ?? throw new ArgumentNullException(nameof(localizationProvider));
			_alertService = alertService ?? throw new ArgumentNullException(nameof(alertService));
			_shareService = shareService ?? throw new ArgumentNullException(nameof(shareService));
		}
		
		public void ShowSolution(DiagnosticsResult result)
		{
			if (!result.HasSolution)
			{
				return;
			}
			
			var title = _localizationProvider.Localize("Diagnostics_Solution_Title");
			var cancelButtonTitle = _localizationProvider.Localize("Diagnostics_Solution_Close_Button_Title");

			// Paragraphs are collected in a fixed order: the server update notice, the result's
			// message, the support text with result.Support filled into its localized template,
			// and a URL hint, with empty strings skipped. For example, Message "Restart device"
			// plus a Url gives that message, a blank line, then the URL hint.
			var solutionText = new List<string>();

			if(result.ServerUpdateWithBugFixAvailable)
			{
				solutionText.Add(_localizationProvider.Localize("Diagnostics_Solution_ServerUpdateWithBugFixAvailable"));
			}

			if (!string.IsNullOrEmpty(result.Message))
			{
				solutionText.Add(result.Message);
			}

			if (!string.IsNullOrEmpty(result.Support))
			{
				solutionText.Add(_localizationProvider.Localize("Diagnostics_Solution_Support", result.Support));
			}

			if (!string.IsNullOrEmpty(result.Url))
			{
				solutionText.Add(_localizationProvider.Localize("Diagnostics_Solution_Url"));
			}

			// A result can report HasSolution yet supply none of these texts, and then no alert is
			// shown at all.
			if (!solutionText.Any())
			{
				return;
			}

			var message = string.Join(Environment.NewLine + Environment.NewLine, solutionText);
			// With a URL, the alert gets an extra button whose action opens the URL through the
			// share service, and the return keeps the plain one-button alert from showing as well.
			if (!string.IsNullOrEmpty(result.Url))
			{
				var openButtonTitle = _localizationProvider.Localize("Diagnostics_Solution_Url_Button_Title");
				_alertService.DisplayAlert(title, message, openButtonTitle, () => _shareService.OpenUrl(result.Url), cancelButtonTitle);
				return;
			}

			_alertService.DisplayAlert(title, message, cancelButtonTitle);
		}
	}
}
