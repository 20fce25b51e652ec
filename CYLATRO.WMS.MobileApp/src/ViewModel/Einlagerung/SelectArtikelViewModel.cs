/*
 * Drives the article-selection step of a put-away. It lists the articles on the source storage
 * place already stored in the shared IEinlagerung and hands the user's choice back to that object.
 * The constructor points both list requests at that place's key before anything loads, so an
 * earlier step must set QuellLagerPlatz. Picking an article, the whole-place action, a not-found
 * result and the current-object lookup are all passed on to IEinlagerung.
 */
using System;
using CYLATRO.MobileApp.Shared.Core.Data.Exceptions;
using CYLATRO.WMS.MobileApp.Domain.Einlagerung;
using CYLATRO.WMS.MobileApp.Model;
using CYLATRO.WMS.MobileApp.Model.Artikel;
using static CYLATRO.WMS.MobileApp.Model.Berechtigung;
using CYLATRO.WMS.MobileApp.Model.Drucken;
using CYLATRO.WMS.MobileApp.Model.WarenBuchung;
using CYLATRO.WMS.MobileApp.Model.WarenLagerPlatz;
using CYLATRO.WMS.MobileApp.Service.Requests;
using CYLATRO.WMS.MobileApp.ViewModel.Base;
using CYLATRO.WMS.MobileApp.ViewModel.Generic;

namespace CYLATRO.WMS.MobileApp.ViewModel.Einlagerung
{
    public class SelectArtikelViewModel : SelectArtikelFromLagerPlatzViewModel<ArtikelAufPlatzMitMhdChargen, WarenBuchungArtikelInfoEinlagerung>
    {
        #region Fields

        /// <summary>
        /// Shared put-away state: it supplies the source place and receives every outcome of this
        /// page.
        /// </summary>
        private readonly IEinlagerung _einlagerung;

        #endregion Fields

        #region Constructors

        public SelectArtikelViewModel(IPageViewModelParams parameters,
                                      IEinlagerung einlagerung,
                                      IGetAllArtikelAufWarenLagerPlatzByKeywordServiceRequest getAllArtikelAufWarenLagerPlatzByKeywordServiceRequest,
                                      IGetAllArtikelAufWarenLagerPlatzServiceRequest getAllArtikelAufWarenLagerPlatzServiceRequest) : base(parameters,
                                                                                                                                           getAllArtikelAufWarenLagerPlatzByKeywordServiceRequest,
                                                                                                                                           getAllArtikelAufWarenLagerPlatzServiceRequest)
        {
            // The null check runs first, so the ?. on the following lines only guards a missing
            // QuellLagerPlatz; in that case both requests get PlatzId 0.
            _einlagerung = einlagerung ?? throw new ArgumentNullException(nameof(einlagerung));

            // Keyword search and full listing must query the same place, so both requests get the
            // same id.
            getAllArtikelAufWarenLagerPlatzByKeywordServiceRequest.PlatzId = einlagerung?.QuellLagerPlatz?.Key ?? 0;
            getAllArtikelAufWarenLagerPlatzServiceRequest.PlatzId = einlagerung?.QuellLagerPlatz?.Key ?? 0;

            ArtikelEingabe.DoCheckForMhdLizenz = false;

            Title = LocalizationProvider.Localize("Einlagerung_SelectArtikel_Title");
            // The place name fills the localized title; if no source place is set, null is passed
            // as the argument.
            ArtikelAufPlatzListViewModel.Title = LocalizationProvider.Localize("Einlagerung_SelectArtikel_ArtikelAufPlatz_Title", einlagerung?.QuellLagerPlatz?.Name);
            KompletterPlatzButtonText = LocalizationProvider.Localize("Einlagerung_SelectArtikel_KompletterPlatz_Button_Text");
        }

        #endregion Constructors

        #region Methods

        protected override void OnAppearing(bool isPushed)
        {
            base.OnAppearing(isPushed);
            // The right is checked on every appearance, not once in the constructor, so the
            // whole-place command follows the user state as it is when the page is shown.
            KompletterPlatzCommand.Enabled = UserStateViewModel.UserState.HasRight(MobileRechtKey.EinlagerungKomplettenPlatz);
        }

        protected override void ArtikelAufPlatzListViewModel_OnThrewException(Exception exception)
        {
            // Exact type comparison: a subclass of NotFoundException goes to the base handler. A
            // not-found list result is reported to IEinlagerung as an empty source place, not
            // handled as an error.
            if (exception.GetType() == typeof(NotFoundException))
            {
                _einlagerung.ArtikelAufQuellPlatzEmpty();
            }
            else
            {
                base.ArtikelAufPlatzListViewModel_OnThrewException(exception);
            }
        }

        protected override void ContinueWithArtikelEingabe(WarenBuchungArtikel<ArtikelAufPlatzMitMhdChargen, WarenBuchungArtikelInfoEinlagerung> buchungArtikel)
        {
            // The chosen article becomes the first article of the put-away, and IEinlagerung
            // decides the next step.
            _einlagerung.SetFirstArtikel(buchungArtikel);
        }

        /// <inheritdoc />
        protected override void KompletterPlatz()
        {
            _einlagerung.KompletterPlatz();
        }

        /// <inheritdoc />
        protected override KeyObject GetCurrentObjekt(VorlagensetTyp mobileVorlagensetTyp)
        {
            // Returns the source place whatever template type is asked for; this is null when no
            // place is set.
            return _einlagerung?.QuellLagerPlatz;
        }

        #endregion Methods
    }
}
