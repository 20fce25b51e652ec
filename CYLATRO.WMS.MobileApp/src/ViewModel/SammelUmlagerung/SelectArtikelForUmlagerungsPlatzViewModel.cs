/*
 * Lets the user pick articles on the QuellLagerPlatz of the shared ISammelUmlagerung and hands
 * each choice over to be moved onto its UmlagerungsPlatz. The constructor points both article-list
 * requests at the source place's key, sets the localized texts and turns off the MHD licence check
 * on article entry. The inherited selection flow then ends in ContinueWithArtikelEingabe for one
 * chosen article or in KompletterPlatz for the whole place. Both of these only delegate to
 * _sammelUmlagerung, which carries the state across the pages.
 */
using System;
using CYLATRO.MobileApp.Shared.Core.Data.Exceptions;
using CYLATRO.WMS.MobileApp.Domain.SammelUmlagerung;
using CYLATRO.WMS.MobileApp.Model.Artikel;
using CYLATRO.WMS.MobileApp.Model.Drucken;
using CYLATRO.WMS.MobileApp.Model.WarenBuchung;
using CYLATRO.WMS.MobileApp.Service.Requests;
using CYLATRO.WMS.MobileApp.ViewModel.Base;
using CYLATRO.WMS.MobileApp.ViewModel.Generic;
using CYLATRO.WMS.MobileApp.Model;

namespace CYLATRO.WMS.MobileApp.ViewModel.SammelUmlagerung
{
    public class SelectArtikelForUmlagerungsPlatzViewModel : SelectArtikelFromLagerPlatzViewModel<ArtikelAufPlatzMitMhdChargen, WarenBuchungArtikelInfoWithArtikelKey>
    {
        /// <summary>
        /// Shared relocation state: the places are read from it, and every user choice is handed to
        /// it.
        /// </summary>
        private readonly ISammelUmlagerung _sammelUmlagerung;

        public SelectArtikelForUmlagerungsPlatzViewModel(IPageViewModelParams parameters, ISammelUmlagerung sammelUmlagerung,
            IGetAllArtikelAufWarenLagerPlatzByKeywordServiceRequest getAllArtikelAufWarenLagerPlatzByKeywordServiceRequest,
            IGetAllArtikelAufWarenLagerPlatzServiceRequest getAllArtikelAufWarenLagerPlatzServiceRequest)
            : base(parameters, getAllArtikelAufWarenLagerPlatzByKeywordServiceRequest, getAllArtikelAufWarenLagerPlatzServiceRequest)
        {
            // The null check throws before the next lines run, so the ?. there never meets a null
            // sammelUmlagerung. A missing QuellLagerPlatz gives PlatzId 0.
            _sammelUmlagerung = sammelUmlagerung ?? throw new ArgumentNullException(nameof(sammelUmlagerung));
            // Both requests get the same id so that the keyword search and the full list show
            // articles of the same place.
            getAllArtikelAufWarenLagerPlatzByKeywordServiceRequest.PlatzId = sammelUmlagerung?.QuellLagerPlatz?.Key ?? 0;
            getAllArtikelAufWarenLagerPlatzServiceRequest.PlatzId = sammelUmlagerung?.QuellLagerPlatz?.Key ?? 0;
            ArtikelEingabe.DoCheckForMhdLizenz = false;
            Title = LocalizationProvider.Localize("SammelUmlagerung_SelectArtikelForUmlagerungsPlatz_Title");
            // The instruction names both the source place and the UmlagerungsPlatz; either name
            // may be null if that place is unset.
            Instruction = LocalizationProvider.Localize("SammelUmlagerung_SelectArtikelForUmlagerungsPlatz_Instruction", sammelUmlagerung.QuellLagerPlatz?.Name, sammelUmlagerung.UmlagerungsPlatz?.Name);
            ArtikelAufPlatzListViewModel.Title = LocalizationProvider.Localize("SammelUmlagerung_SelectArtikelForUmlagerungsPlatz_ArtikelAufPlatz_Title", sammelUmlagerung.QuellLagerPlatz?.Name);
            KompletterPlatzButtonText = LocalizationProvider.Localize("SammelUmlagerung_SelectArtikelForUmlagerungsPlatz_KompletterPlatz_Button_Text");
        }

        public string Instruction { get; set; }

        protected override void OnAppearing(bool isPushed)
        {
            base.OnAppearing(isPushed);
            // The whole-place command depends on the SammelUmlagerungKomplettenPlatz right, and it
            // is checked again on every appearance rather than once at construction.
            KompletterPlatzCommand.Enabled = UserStateViewModel.UserState.HasRight(WMS.MobileApp.Model.Berechtigung.MobileRechtKey.SammelUmlagerungKomplettenPlatz);
        }

        protected override void ContinueWithArtikelEingabe(WarenBuchungArtikel<ArtikelAufPlatzMitMhdChargen, WarenBuchungArtikelInfoWithArtikelKey> buchungArtikel)
        {
            _sammelUmlagerung.ArtikelAufUmlagerungsplatzUmlagern(buchungArtikel);
        }

        /// <summary>
        /// Whatever template type is asked for, the object offered for printing is always the
        /// source place.
        /// </summary>
        protected override KeyObject GetCurrentObjekt(VorlagensetTyp mobileVorlagensetTyp)
        {
            return _sammelUmlagerung.QuellLagerPlatz;
        }

        /// <summary>
        /// Moves every article of the source place at once instead of one chosen article.
        /// </summary>
        protected override void KompletterPlatz()
        {
            _sammelUmlagerung.KomplettenPlatzAufUmlagerungsplatzUmlagern();
        }
    }
}
