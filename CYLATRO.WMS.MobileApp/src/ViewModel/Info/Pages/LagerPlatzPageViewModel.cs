/*
 * Backs the info page for one storage place: it takes the place currently held by the info domain,
 * wraps it in a LagerPlatzViewModel that loads its details and articles, and offers a command to
 * create an inventory. Event handlers on the sub view model are attached in OnAppearing and
 * detached in OnDisappearing, so they run only while the page is shown. The page title follows the
 * loaded place name, and picking an article passes it to the domain.
 */
using System;
using System.ComponentModel;
using System.Linq;
using CYLATRO.MobileApp.Shared.Core.ViewModel.Base;
using CYLATRO.MobileApp.Shared.Core.ViewModel.Generic;
using CYLATRO.WMS.MobileApp.Domain.Info;
using CYLATRO.WMS.MobileApp.Model;
using CYLATRO.WMS.MobileApp.Model.Artikel;
using static CYLATRO.WMS.MobileApp.Model.Berechtigung;
using CYLATRO.WMS.MobileApp.Model.Drucken;
using CYLATRO.WMS.MobileApp.Model.WarenLagerPlatz;
using CYLATRO.WMS.MobileApp.Utils;
using CYLATRO.WMS.MobileApp.ViewModel.Base;

namespace CYLATRO.WMS.MobileApp.ViewModel.Info.Pages
{
	public class LagerPlatzPageViewModel : AdditionalOptionsPage
	{
		private readonly WarenLagerPlatz _currentLagerPlatz;

		private readonly IInfoDomain _infoDomain;

		/// <summary>
		/// The base class is given LagerplatzEtikett as its only template set type, and
		/// GetCurrentObjekt supplies the place as the object for it.
		/// </summary>
		public LagerPlatzPageViewModel(IPageViewModelParams parameters, IInfoDomain infoDomain) : base(parameters,
			new[] {VorlagensetTyp.LagerplatzEtikett}, null)
		{
			_infoDomain = infoDomain ?? throw new ArgumentNullException(nameof(infoDomain));

			CreateInventurTitel = LocalizationProvider.Localize("Info_LagerPlatz_CreateInventur_Title");
			CreateInventurCommand =
				CreateCommand(CreateInventur, CanCreateInventur, nameof(CreateInventurCommand));

			// The place is read from the domain once at construction, so later changes to
			// _infoDomain.Lagerplatz do not reach this page.
			_currentLagerPlatz = _infoDomain.Lagerplatz;

			LagerPlatzViewModel = CreateSubViewModel<LagerPlatzViewModel>(_currentLagerPlatz);
		}

		public LagerPlatzViewModel LagerPlatzViewModel { get; }

		public string CreateInventurTitel { get; }

		public RelayCommand CreateInventurCommand { get; }

		protected override void OnAppearing(bool isPushed)
		{
			base.OnAppearing(isPushed);

			LagerPlatzViewModel.ArtikelListViewModel.OnSelectedItemChanged +=
				ArtikelListViewModelOnOnSelectedItemChanged;
			LagerPlatzViewModel.PropertyChanged += LagerPlatzViewModel_OnPropertyChanged;

			// Sets the title right away from whatever Name holds before the details load; the
			// PropertyChanged handler refreshes it once Name arrives.
			UpdateTitle();
		}

		protected override void OnDisappearing(bool isPopped)
		{
			base.OnDisappearing(isPopped);

			LagerPlatzViewModel.ArtikelListViewModel.OnSelectedItemChanged -=
				ArtikelListViewModelOnOnSelectedItemChanged;
			LagerPlatzViewModel.PropertyChanged -= LagerPlatzViewModel_OnPropertyChanged;
		}

		protected override KeyObject GetCurrentObjekt(VorlagensetTyp mobileVorlagensetTyp)
		{
			return _currentLagerPlatz;
		}

		private bool CanCreateInventur()
		{
			// All three must hold: the user has the InventurAnlegen right (no user state counts as
			// false), no listed article has a nonzero pick-list quantity (an empty list passes,
			// since All on no items is true), and the place is Active.
			return (UserStateViewModel.UserState?.HasRight(MobileRechtKey.InventurAnlegen) ?? false) &&
				   LagerPlatzViewModel.ArtikelListViewModel.Items.All(a => MengenUtils.IsZero(a.DefinedModel.MengeAufPickliste)) &&
				   _currentLagerPlatz.Status == LagerPlatzStatus.Active;
		}

		private void CreateInventur()
		{
			_infoDomain.CreateInventur(_currentLagerPlatz);
		}

		private void ArtikelListViewModelOnOnSelectedItemChanged(PreviewModel<ArtikelAufPlatzMitMhdChargen> artikelAufPlatzMitMhdChargeViewModel)
		{
			if (artikelAufPlatzMitMhdChargeViewModel != null)
			{
				_infoDomain.Artikel = artikelAufPlatzMitMhdChargeViewModel.DefinedModel;
				// The selection is cleared after the article is handed over, and the null check
				// above makes that cleared state do nothing here.
				LagerPlatzViewModel.ArtikelListViewModel.SelectedItem = null;
			}
		}

		private void LagerPlatzViewModel_OnPropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			// Only changes to Name affect the title; other property changes are ignored.
			if (e.PropertyName == nameof(LagerPlatzViewModel.Name))
				UpdateTitle();
		}

		private void UpdateTitle()
		{
			Title = LocalizationProvider.Localize("Info_LagerPlatz_Title", LagerPlatzViewModel.Name);
		}
	}
}
