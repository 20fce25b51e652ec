/*
 * Chooses an area for the current replenishment pick list. Areas are loaded for the pick list's
 * key and type. The user can tap an area, type a keyword that is matched exactly, or skip, and the
 * outcome is written to NachschubProduktion.SelectedBereich. If several areas share a keyword, an
 * action sheet lets the user pick one. A NotFoundException from the load is treated as "nothing
 * left to do": an info message is shown and the page navigates back.
 */
using CYLATRO.MobileApp.Shared.Core;
using CYLATRO.MobileApp.Shared.Core.Data.Exceptions;
using CYLATRO.MobileApp.Shared.Core.Service.Requests;
using CYLATRO.WMS.MobileApp.Domain.NachschubProduktion;
using CYLATRO.WMS.MobileApp.Model.Picklisten.Nachschub;
using CYLATRO.WMS.MobileApp.Service.Requests.NachschubProduktion;
using CYLATRO.WMS.MobileApp.ViewModel.Base;
using CYLATRO.WMS.MobileApp.ViewModel.Base.Formatter;
using CYLATRO.WMS.MobileApp.ViewModel.Components;
using System;
using System.Collections.Generic;
using System.Linq;

namespace CYLATRO.WMS.MobileApp.ViewModel.NachschubProduktion
{
	public partial class SelectBereichViewModel : SearchPageViewModel
	{
		public SelectBereichViewModel(IPageViewModelParams parameters, IApplicationInfo applicationInfo, INachschubProduktion nachschubProduktion, INachschubBereichTypeFormatter bereichTypeFormatter)
			: base(parameters, applicationInfo)
		{
			// Both dependencies are required; a null one fails at construction instead of later in
			// OnAppearing or SubmitSearchText.
			this.NachschubProduktion = nachschubProduktion
				?? throw new ArgumentNullException(nameof(nachschubProduktion));
			this._bereichTypeFormatter = bereichTypeFormatter
				?? throw new ArgumentNullException(nameof(bereichTypeFormatter));

			Title = LocalizationProvider.Localize("NachschubProduktion_SelectBereich_Title");
			Instruction = LocalizationProvider.Localize("NachschubProduktion_SelectBereich_Instruction");
			PlaceholderText = LocalizationProvider.Localize("NachschubProduktion_SelectBereich_BereichTitle");
			SkipBereichFilterTitle = LocalizationProvider.Localize("NachschubProduktion_SelectBereich_SkipButton_Title");
			SubmitButtonText = LocalizationProvider.Localize("NachschubProduktion_SelectBereich_SubmitButton_Title");

			// The request inside this list view model is parameterised in OnAppearing through
			// BereichViewModel.ServiceListRequest.
			this.BereichViewModel = CreateSubViewModel<ServiceListRequestListViewModel<
				BereichForNachschubProduktion, BereichViewModel, IGetBereicheForNachschubProduktionServiceRequest>>(null);

			this.SkipBereichCommand = base.CreateCommand(this.Skip, "SkipBereichCommand");
		}

		protected override void OnAppearing(bool isPushed)
		{
			base.OnAppearing(isPushed);

			// Key and Typ are copied from the pick list on every appearance, so the load always
			// uses the pick list chosen at that moment; NachschubProduktion.Pickliste must be set
			// first.
			this.BereichViewModel.ServiceListRequest.Key = NachschubProduktion.Pickliste.Key;
			this.BereichViewModel.ServiceListRequest.Typ = NachschubProduktion.Pickliste.ResultTyp;

			this.BereichViewModel.ServiceListRequest.OnThrewException += this.Bereich_OnThrewException;
			this.BereichViewModel.OnSelectedItemChanged += this.Bereich_OnSelectedItemChanged;
			// Refresh runs only after the parameters and handlers are in place, so both the result
			// and any failure are handled.
			this.BereichViewModel.Refresh();
		}

		protected override void OnDisappearing(bool isPopped)
		{
			base.OnDisappearing(isPopped);

			this.BereichViewModel.Cancel();
			this.BereichViewModel.ServiceListRequest.OnThrewException -= this.Bereich_OnThrewException;
			this.BereichViewModel.OnSelectedItemChanged -= this.Bereich_OnSelectedItemChanged;
		}

		protected override void SubmitSearchText(string text)
		{
			// The typed text is compared with SearchKeyword using exact, case-sensitive equality
			// over the whole ResultList.
			var matchingResults = this.BereichViewModel.ServiceListRequest.ResultList
				.Where(b =>
					b.SearchKeyword == text
				)
				.ToList();

			// No match shows a warning and leaves SelectedBereich unchanged.
			if (!matchingResults.Any())
			{
				base.TextBroadcastService.Broadcast(
					TextBroadcastType.Warning,
					base.LocalizationProvider.Localize("NachschubProduktion_SelectBereich_BereichNotFound")
				);
				return;
			}

			// Several matches: for example, two areas with keyword A1 produce two buttons, each
			// labelled with the area name and its formatted type. Cancel leaves the selection as
			// it was.
			if (matchingResults.Count > 1)
			{
				var title = base.LocalizationProvider.Localize("NachschubProduktion_SelectBereich_BereichNichtEindeutig_Choice_Title");

				var cancelButton = new ActionSheetButton(
					base.LocalizationProvider.Localize("NachschubProduktion_SelectBereich_BereichNichtEindeutig_Choice_Cancel")
				);

				var possibilityButtons = new List<ActionSheetButton>();

				foreach (var candidate in matchingResults)
				{
					// The foreach variable is fresh in each iteration, so each button's lambda
					// sets its own candidate.
					var actionSheetButton = new ActionSheetButton(
						$"{candidate.Name} ({this._bereichTypeFormatter.FormatEnum(candidate.BereichType)})",
						() =>
						{
							this.NachschubProduktion.SelectedBereich = candidate;
						}
					);
					possibilityButtons.Add(actionSheetButton);
				}

				ActionSheetService.DisplayActionSheet(title, cancelButton, null, possibilityButtons.ToArray());
			}
			else
			{
				// Exactly one match is taken directly without asking.
				this.NachschubProduktion.SelectedBereich = matchingResults.First();
			}
		}

		private void Bereich_OnThrewException(Exception exception)
		{
			// The type is compared exactly, so subclasses of NotFoundException go to the general
			// exception handler.
			if (exception.GetType() == typeof(NotFoundException))
			{
				base.TextBroadcastService.Broadcast(
					TextBroadcastType.Info,
					base.LocalizationProvider.Localize("NachschubProduktion_SelectBereich_Finished")
				);
				base.NavigationService.GoBack(1, false);
			}
			else
			{
				base.ExceptionHandler.HandleException(exception);
			}
		}

		private void Bereich_OnSelectedItemChanged(BereichViewModel obj)
		{
			// Deselecting passes null, which also clears SelectedBereich.
			this.NachschubProduktion.SelectedBereich = obj?.DefinedModel;
		}

		private void Skip()
		{
			// Skipping stores null and so drops any area chosen earlier.
			this.NachschubProduktion.SelectedBereich = null;
		}
	}
}
