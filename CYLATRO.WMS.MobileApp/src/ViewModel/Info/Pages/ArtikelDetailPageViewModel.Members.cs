/*
 * Holds the state of the article detail page: the info domain and application info it was given,
 * and a list of ArtikelDetail items. The list is shown through ArtikelDetailViewModel and loaded
 * by IFindArtikelDetails, and a command changes the chosen detail.
 */
using CYLATRO.MobileApp.Shared.Core.ViewModel.Base;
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
	public partial class ArtikelDetailPageViewModel
	{
		private readonly IInfoDomain _infoDomain;

		private readonly IApplicationInfo _applicationInfo;

		/// <summary>
		/// Get-only, so the list view model is created once and bindings never see it replaced.
		/// </summary>
		public ServiceListRequestListViewModel<ArtikelDetail, ArtikelDetailViewModel, IFindArtikelDetails> ArtikelDetails { get; }

		public RelayCommand ChangeArtikelDetailCommand { get; }
	}
}
