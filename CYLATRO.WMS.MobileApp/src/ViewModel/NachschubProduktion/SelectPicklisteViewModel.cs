/*
 * Selects the pick list for production replenishment in one of two ways. Tapping an entry in a
 * loaded list of search results sets NachschubProduktion.Pickliste directly. Typing a number runs
 * a separate lookup request, and its Result becomes the Pickliste when the request succeeds.
 * Lookup failures go to the general exception handler.
 */
using CYLATRO.MobileApp.Shared.Core;
using CYLATRO.MobileApp.Shared.Core.Data.Exceptions;
using CYLATRO.WMS.MobileApp.Domain.NachschubProduktion;
using CYLATRO.WMS.MobileApp.Model.Picklisten.Nachschub;
using CYLATRO.WMS.MobileApp.Service.Requests.NachschubProduktion;
using CYLATRO.WMS.MobileApp.ViewModel.Base;
using CYLATRO.WMS.MobileApp.ViewModel.Components;
using System;

namespace CYLATRO.WMS.MobileApp.ViewModel.NachschubProduktion
{
	public partial class SelectPicklisteViewModel : SearchPageViewModel
	{
		public SelectPicklisteViewModel(
			IPageViewModelParams parameters,
			INachschubProduktion nachschubProduktion,
			IGetNachschubProduktionPicklisteServiceRequest getNachschubProduktionPicklisteServiceRequest,
			IApplicationInfo applicationInfo
		)
			: base(parameters, applicationInfo)
		{
			this.NachschubProduktion = nachschubProduktion
				?? throw new ArgumentNullException(nameof(nachschubProduktion));
			// The number lookup is a separate request from the one behind SearchResultViewModel,
			// so each has its own success and failure path.
			this.GetPicklistePicklisteServiceRequest = getNachschubProduktionPicklisteServiceRequest
				?? throw new ArgumentNullException(nameof(getNachschubProduktionPicklisteServiceRequest));

			Title = base.LocalizationProvider.Localize("NachschubProduktion_SelectPickliste_Title");
			Instruction = base.LocalizationProvider.Localize("NachschubProduktion_SelectPickliste_Instruction");
			PlaceholderText = base.LocalizationProvider.Localize("NachschubProduktion_SelectPickliste_Placeholder");
			SubmitButtonText = base.LocalizationProvider.Localize("NachschubProduktion_SelectPickliste_Submit_Button_Title");

			this.SearchResultViewModel = CreateSubViewModel<ServiceListRequestListViewModel<
				NachschubSearchResult, NachschubSearchResultViewModel, IGetNachschubProduktionPicklistenServiceRequest>>(null);
		}

		protected override void OnAppearing(bool isPushed)
		{
			base.OnAppearing(isPushed);

			GetPicklistePicklisteServiceRequest.OnSucceeded += this.StartPickliste_OnSucceeded;
			// Removing this handler later works only if ExceptionHandler returns the same object
			// both times, since delegate equality compares both the target and the method.
			GetPicklistePicklisteServiceRequest.OnThrewException += base.ExceptionHandler.HandleException;
			this.SearchResultViewModel.OnSelectedItemChanged += this.Picklisten_OnSelectedItemChanged;

			// Only the list loads on appearing; the number lookup runs only when text is
			// submitted.
			SearchResultViewModel.Refresh();
		}

		protected override void OnDisappearing(bool isPopped)
		{
			base.OnDisappearing(isPopped);

			GetPicklistePicklisteServiceRequest.OnSucceeded -= this.StartPickliste_OnSucceeded;
			GetPicklistePicklisteServiceRequest.OnThrewException -= base.ExceptionHandler.HandleException;
			this.SearchResultViewModel.OnSelectedItemChanged -= this.Picklisten_OnSelectedItemChanged;

			// Cancels a pending number lookup; the list's own request is not cancelled here.
			GetPicklistePicklisteServiceRequest.Cancel();
		}

		protected override void SubmitSearchText(string text)
		{
			// PicklistenNr is set before Refresh, so the lookup uses the submitted text; for
			// example, submitting 4711 looks up that number.
			GetPicklistePicklisteServiceRequest.PicklistenNr = text;
			GetPicklistePicklisteServiceRequest.Refresh();
		}

		private void StartPickliste_OnSucceeded()
		{
			// Result is read in the success handler, after the lookup has completed.
			this.NachschubProduktion.Pickliste = GetPicklistePicklisteServiceRequest.Result;
		}

		private void Picklisten_OnSelectedItemChanged(NachschubSearchResultViewModel picklisteViewModel)
		{
			// Unlike the area and box pages, deselection (null) is ignored here, so clearing the
			// list keeps the pick list already chosen.
			if (picklisteViewModel != null)
			{
				this.NachschubProduktion.Pickliste = picklisteViewModel.DefinedModel;
			}
		}
	}
}
