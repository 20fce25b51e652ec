/*
 * Article-selection step of a relocation (Umlagerung) that lists the articles on the source
 * location already chosen. It limits both article queries to that location's key. When entry is
 * finished, it hands the chosen booking article to the shared relocation object as its first
 * article.
 */
using System;
using CYLATRO.MobileApp.Shared.Core.Utils;
using CYLATRO.WMS.MobileApp.Domain.Umlagerung;
using CYLATRO.WMS.MobileApp.Model;
using CYLATRO.WMS.MobileApp.Model.Artikel;
using CYLATRO.WMS.MobileApp.Model.WarenBuchung;
using CYLATRO.WMS.MobileApp.Service.Requests;
using CYLATRO.WMS.MobileApp.ViewModel.Base;
using CYLATRO.WMS.MobileApp.ViewModel.Generic;

namespace CYLATRO.WMS.MobileApp.ViewModel.Umlagerung
{
    public class SelectArtikelViewModel : SelectArtikelFromLagerPlatzViewModel<ArtikelAufPlatzMitMhdChargen, WarenBuchungArtikelInfoWithArtikelKey>
    {
        private readonly IUmlagerung<WarenBuchungArtikelInfoWithArtikelKey> _umlagerung;

        public SelectArtikelViewModel(
            IPageViewModelParams parameters,
            IUmlagerung<WarenBuchungArtikelInfoWithArtikelKey> umlagerung,
            IGetAllArtikelAufWarenLagerPlatzByKeywordServiceRequest getAllArtikelAufWarenLagerPlatzByKeywordServiceRequest,
            IGetAllArtikelAufWarenLagerPlatzServiceRequest getAllArtikelAufWarenLagerPlatzServiceRequest)
            : base(
                parameters,
                getAllArtikelAufWarenLagerPlatzByKeywordServiceRequest,
                getAllArtikelAufWarenLagerPlatzServiceRequest)
        {
            // The relocation object is required, and a null argument fails construction before
            // either request is configured.
            _umlagerung = umlagerung ?? throw new ArgumentNullException(nameof(umlagerung));

            // Both requests receive the source location key before they are used, or 0 when no
            // source location is set.
            getAllArtikelAufWarenLagerPlatzByKeywordServiceRequest.PlatzId = umlagerung?.QuellLagerPlatz?.Key ?? 0;
            getAllArtikelAufWarenLagerPlatzServiceRequest.PlatzId = umlagerung?.QuellLagerPlatz?.Key ?? 0;

            // The MHD licence check is turned off for article entry in this step.
            ArtikelEingabe.DoCheckForMhdLizenz = false;
            Title = LocalizationProvider.Localize(nameof(Resource.Umlagerung_SelectArtikel_Title));

            // The list title is localized with the source location's name as a format argument,
            // which is null when no source location is set.
            ArtikelAufPlatzListViewModel.Title =
                LocalizationProvider.Localize(
                    nameof(Resource.Umlagerung_SelectArtikel_ArtikelAufPlatz_Title),
                    umlagerung.QuellLagerPlatz?.Name);
        }

        /// <summary>
        /// The base calls this when article entry is complete, and it stores the chosen article on
        /// the relocation through SetFirstArtikel.
        /// </summary>
        protected override void ContinueWithArtikelEingabe(
            WarenBuchungArtikel<ArtikelAufPlatzMitMhdChargen, WarenBuchungArtikelInfoWithArtikelKey> buchungArtikel)
        {
            _umlagerung.SetFirstArtikel(buchungArtikel);
        }

        /// <summary>
        /// The object returned for printing is always the source location, whatever template set
        /// type is passed in.
        /// </summary>
        protected override KeyObject GetCurrentObjekt(Model.Drucken.VorlagensetTyp mobileVorlagensetTyp)
        {
            return _umlagerung?.QuellLagerPlatz;
        }
    }
}
