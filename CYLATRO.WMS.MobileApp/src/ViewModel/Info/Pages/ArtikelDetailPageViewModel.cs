/*
 * Shows the details of an article as a list loaded through a find-article-details request. Tapping
 * a detail copies its value to the clipboard, announces this and clears the selection. A command
 * passes a chosen ArtikelDetail on to the info domain's change handler. Handlers are attached in
 * OnAppearing and removed in OnDisappearing, so each appearance adds them exactly once.
 */
using CYLATRO.MobileApp.Shared.Core;
using CYLATRO.MobileApp.Shared.Core.Service.Requests;
using CYLATRO.MobileApp.Shared.Core.ViewModel.Components;
using CYLATRO.WMS.MobileApp.Domain.Info;
using CYLATRO.WMS.MobileApp.Model.Artikel;
using CYLATRO.WMS.MobileApp.Service.Requests.Informationen;
using CYLATRO.WMS.MobileApp.ViewModel.Base;
using CYLATRO.WMS.MobileApp.ViewModel.Components;
using CYLATRO.WMS.MobileApp.ViewModel.Info.BaseViewModels;

namespace CYLATRO.WMS.MobileApp.ViewModel.Info.Pages
{
	public partial class ArtikelDetailPageViewModel : PageViewModel
	{
		#region ctor
		public ArtikelDetailPageViewModel(IPageViewModelParams parameters, IInfoDomain infoDomain, IApplicationInfo applicationInfo)
		 : base(parameters)
		{
			_infoDomain = infoDomain;
			_applicationInfo = applicationInfo;

			// The list view model holds its own request, which the lifecycle handlers reach
			// through ArtikelDetails.ServiceListRequest.
			ArtikelDetails = CreateSubViewModel<ServiceListRequestListViewModel<ArtikelDetail, ArtikelDetailViewModel, IFindArtikelDetails>>(null);
			ChangeArtikelDetailCommand = base.CreateCommand(ChangeArtikelDetail, "ChangeArtikelDetailCommand");
		}

		/// <summary>
		/// Reloads the list on demand, so callers can reload it without going through the page
		/// lifecycle.
		/// </summary>
		public void Refresh()
		{
			ArtikelDetails.Refresh();
		}

		#endregion

		#region Eventhandling
		protected override void OnAppearing(bool isPushed)
		{
			base.OnAppearing(isPushed);
			// Um die meldung zu unterdruecken, dass keine artikeldetails gefunden wurden und die unterdrueckung wieder aufzuheben
			ArtikelDetails.ServiceListRequest.OnThrewException += this.HandleOptionalListException;

			ArtikelDetails.OnSelectedItemChanged += ArtikelDetails_OnSelectedItemChanged;
		}

		protected override void OnDisappearing(bool isPopped)
		{
			base.OnDisappearing(isPopped);
			// The pending load is cancelled before the handlers are removed, so the page stops
			// loading once it is hidden.
			ArtikelDetails.Cancel();
			ArtikelDetails.ServiceListRequest.OnThrewException -= this.HandleOptionalListException;
			ArtikelDetails.OnSelectedItemChanged -= ArtikelDetails_OnSelectedItemChanged;

		}

		private void ArtikelDetails_OnSelectedItemChanged(ArtikelDetailViewModel obj)
		{
			// The null check makes a cleared selection do nothing, which matters because this
			// handler itself clears SelectedItem below.
			if (obj != null)
			{
				_applicationInfo.CopyToClipboard(obj.Value);

				base.TextBroadcastService.Broadcast(TextBroadcastType.Success, LocalizationProvider.Localize("Info_Artikel_Info_ArtikeldetailToClipboard"), " ");

				// Selection zurueck setzen
				ArtikelDetails.SelectedItem = null;
			}
		}

		/// <summary>
		/// Command parameter; null or any object that is not an ArtikelDetail is ignored.
		/// </summary>
		private void ChangeArtikelDetail(object obj)
		{
			if (obj is ArtikelDetail artikelDetail)
			{
				_infoDomain.OnChangeArtikelDetailRequested.Invoke(artikelDetail);
			}
		}
		#endregion
	}
}
