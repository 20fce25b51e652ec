/*
 * Runs the BoxenFuellen workflow: it opens the Pickliste selection page, and when the domain
 * reports non-null BoxenFuellenDaten it opens the page for filling boxes. Exceptions from the
 * FuelleBox request go straight to the general exception handler, and its refreshing state shows
 * or hides a progress dialog under a fixed ID.
 */
using System;
using System.Runtime.InteropServices;
using CYLATRO.MobileApp.Shared.Core;
using CYLATRO.MobileApp.Shared.Core.Service.Requests;
using CYLATRO.WMS.MobileApp.ViewModel.BoxenFuellen;

namespace CYLATRO.WMS.MobileApp.Domain.BoxenFuellen
{
	public class BoxenFuellenController : ProcessController
	{
		private const string FuelleBoxProgressDialogId = "BoxenFuellenController.FuelleBox";
		/// <summary>
		/// Holds the ID of the most recently opened fill page, and stays Guid.Empty until the first
		/// navigation.
		/// </summary>
		private Guid _fillBoxesPageId;

		public BoxenFuellenController(IProcessControllerParams parameters) 
			: base(parameters)
		{
		}

		public BoxenFuellen CurrentBoxenFuellen { get; private set; }

		public override void Start()
		{
			base.Start();
			NavigateToSelectPickliste();
		}

		public override void Terminate()
		{
			// The Pickliste settings are reset before base.Terminate runs, and the null check
			// covers a controller whose domain is already gone.
			CurrentBoxenFuellen?.ResetPicklistenSettings();
			base.Terminate();
		}

		protected override void CreateDomainModel()
		{
			CurrentBoxenFuellen = DomainModelFactory.CreateDomainModel<BoxenFuellen>();
		}

		protected override void DestroyDomainModel()
		{
			CurrentBoxenFuellen?.Dispose();
			CurrentBoxenFuellen = null;
		}

		protected override void RegisterEvents()
		{
			CurrentBoxenFuellen.OnBoxenFuellenDataChanged += CurrentBoxenFuellenOnBoxenFuellenDataChanged;
			CurrentBoxenFuellen.FuelleBoxServiceRequest.OnThrewException += ExceptionHandler.HandleException;
			CurrentBoxenFuellen.FuelleBoxServiceRequest.OnIsRefreshingChanged += FuelleBoxServiceRequest_OnIsRefreshingChanged;
		}

		protected override void UnRegisterEvents()
		{
			CurrentBoxenFuellen.OnBoxenFuellenDataChanged -= CurrentBoxenFuellenOnBoxenFuellenDataChanged;
			CurrentBoxenFuellen.FuelleBoxServiceRequest.OnThrewException -= ExceptionHandler.HandleException;
			CurrentBoxenFuellen.FuelleBoxServiceRequest.OnIsRefreshingChanged -= FuelleBoxServiceRequest_OnIsRefreshingChanged;
		}

		private void FuelleBoxServiceRequest_OnIsRefreshingChanged(bool isRefreshing)
		{
			if (isRefreshing)
			{
				ProgressService.Show(FuelleBoxProgressDialogId);
			}
			else
			{
				ProgressService.Dismiss(FuelleBoxProgressDialogId);
			}
		}

		private void CurrentBoxenFuellenOnBoxenFuellenDataChanged()
		{
			if (CurrentBoxenFuellen.BoxenFuellenDaten == null)
			{
				return;
			}

			NavigateToFillBoxes();
		}

		private void NavigateToSelectPickliste()
		{
			NavigateTo(
				Core.PageKeys.BoxenFuellen.SelectPickliste,
				ViewModelFactory.CreateViewModel<SelectPicklisteViewModel>(CurrentBoxenFuellen));
		}
		
		private void NavigateToFillBoxes()
		{
			// The data can change repeatedly while the fill page is already shown or about to be,
			// and in that case no second page is pushed.
			if (NavigationService.GetUpcomingOrCurrentViewModelId().Equals(_fillBoxesPageId))
			{
				return;
			}
			// A newly opened fill page starts with no last filled box.
			CurrentBoxenFuellen.LastFilledBoxId = null;
			_fillBoxesPageId = NavigateTo("BoxenFuellen.FillBoxes", ViewModelFactory.CreateViewModel<FillBoxesViewModel>(CurrentBoxenFuellen));
		}
	}
}
