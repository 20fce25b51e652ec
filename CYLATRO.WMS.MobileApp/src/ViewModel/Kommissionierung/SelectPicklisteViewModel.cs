/*
 * Abstract base for pick list selection pages that feeds two filtered lists from one shared
 * request. Lists not in progress go to the default list and lists in progress go to the second
 * one, which is offered in PicklistenModes only when the server supports the matching feature
 * flag. The request is refreshed when the page appears and cancelled when it disappears. A
 * selection in either list clears both, and derived pages override the selection handler to act on
 * the chosen list.
 */
using System;
using System.Collections.Generic;
using CYLATRO.MobileApp.Shared.Core;
using CYLATRO.MobileApp.Shared.Core.Service.Requests;
using CYLATRO.MobileApp.Shared.Core.ViewModel.Components;
using CYLATRO.WMS.MobileApp.Model;
using CYLATRO.WMS.MobileApp.Model.Picklisten;
using CYLATRO.WMS.MobileApp.ViewModel.Base;

namespace CYLATRO.WMS.MobileApp.ViewModel.Kommissionierung
{
	public abstract partial class SelectPicklisteViewModel : SearchPageViewModel
	{
		protected SelectPicklisteViewModel(
		IPageViewModelParams parameters,
		IServiceListRequest<Pickliste> getPicklistenPicklistenServiceRequest,
			IApplicationInfo applicationInfo
		)
		: base(parameters, applicationInfo)
		{
			// A missing request fails at construction rather than on the first Refresh in
			// OnAppearing.
			_getPicklistenPicklistenServiceRequest = getPicklistenPicklistenServiceRequest
			?? throw new ArgumentNullException(nameof(getPicklistenPicklistenServiceRequest));

			// Both lists are built on the same request instance, so the single Refresh in
			// OnAppearing serves both and only ItemFilter tells them apart.
			DefaultPicklistenViewModel = CreateSubViewModel
			<ServiceRequestItemViewModelListViewModel<Pickliste, PicklisteViewModel>>(_getPicklistenPicklistenServiceRequest);
			DefaultPicklistenViewModel.Title = LocalizationProvider.Localize("Kommissionierung_SelectPickliste_ModeDefault_Title");
			// The filters are complementary: a Pickliste with IsInBearbeitung false lands here,
			// and one with true lands in the second list.
			DefaultPicklistenViewModel.ItemFilter = (i) =>
			{
				return i.IsInBearbeitung == false;
			};

			DifferentUserPicklistenViewModel = CreateSubViewModel
			<ServiceRequestItemViewModelListViewModel<Pickliste, PicklisteViewModel>>(_getPicklistenPicklistenServiceRequest);
			DifferentUserPicklistenViewModel.Title = LocalizationProvider.Localize("Kommissionierung_SelectPickliste_ModeInBearbeitung_Title");
			DifferentUserPicklistenViewModel.ItemFilter = (i) =>
			{
				return i.IsInBearbeitung == true;
			};

			// The default list is always at index 0; a second entry exists only when the feature
			// check below passes.
			PicklistenModes = new List<ServiceRequestItemViewModelListViewModel<Pickliste, PicklisteViewModel>>()
			{
				DefaultPicklistenViewModel
			};

			// Zweite ListView nur anzeigen, wenn Feature verfuegbar ist
			if (UserStateViewModel?.UserState?.CanServerSupportFeature(FeatureFlags.PicklistenInBearbeitung) ?? false)
			{
				// The null-conditional chain yields false when UserStateViewModel or UserState is
				// null, so the page then offers only the default list.
				PicklistenModes.Add(DifferentUserPicklistenViewModel);
			}
		}

		public int SelectedListViewIndex
		{
			get
			{
				return _selectedListViewIndex;
			}
			set
			{
				Set(ref _selectedListViewIndex, value);
			}
		}

		protected override void OnAppearing(bool isPushed)
		{
			base.OnAppearing(isPushed);

			// Um die meldung zu unterdruecken, dass keine Picklisten gefunden wurden und die unterdrueckung wieder aufzuheben
			_getPicklistenPicklistenServiceRequest.OnThrewException += this.HandleOptionalListException;
			
			// Refresh runs after the exception handler is attached, so a failed first load already
			// reaches HandleOptionalListException.
			_getPicklistenPicklistenServiceRequest.Refresh();


			// The same handler serves both lists and is removed in OnDisappearing, so repeated
			// appearances do not stack subscriptions.
			DefaultPicklistenViewModel.OnSelectedItemChanged += Picklisten_OnSelectedItemChanged;
			DifferentUserPicklistenViewModel.OnSelectedItemChanged += Picklisten_OnSelectedItemChanged;
		}

		protected override void OnDisappearing(bool isPopped)
		{
			base.OnDisappearing(isPopped);

			_getPicklistenPicklistenServiceRequest.Cancel();

			_getPicklistenPicklistenServiceRequest.OnThrewException -= this.HandleOptionalListException;

			DefaultPicklistenViewModel.OnSelectedItemChanged -= Picklisten_OnSelectedItemChanged;
			DifferentUserPicklistenViewModel.OnSelectedItemChanged -= Picklisten_OnSelectedItemChanged;
		}

		/// <summary>
		/// Overrides that skip the base call leave the chosen item selected in both lists.
		/// </summary>
		protected virtual void Picklisten_OnSelectedItemChanged(PicklisteViewModel picklisteViewModel)
		{
			// Sobald eine Pickliste gewaehlt ist, selection zurueckseten
			// ansonsten kann die Selektion von der zweiten liste aus sich ueberschreiben
			if (picklisteViewModel != null)
			{
				DefaultPicklistenViewModel.SelectedItem = null;
				DifferentUserPicklistenViewModel.SelectedItem = null;
			}
		}
	}
}
