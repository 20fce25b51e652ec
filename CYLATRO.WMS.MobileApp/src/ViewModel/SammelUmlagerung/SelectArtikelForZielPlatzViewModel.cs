/*
 * Second step of the collective relocation: the user picks articles that are already on the
 * UmlagerungsPlatz of the shared ISammelUmlagerung. The chosen article is passed on as the first
 * one for the target place. The constructor points both list requests at the UmlagerungsPlatz key
 * and sets up the texts. When the list request reports NotFoundException, the place counts as
 * empty and _sammelUmlagerung is told so instead of an error being shown. The whole-place command
 * is gated by the SammelUmlagerungKomplettenWagen right on each appearance.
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
    public class SelectArtikelForZielPlatzViewModel : SelectArtikelFromLagerPlatzViewModel<ArtikelAufPlatzMitMhdChargen, WarenBuchungArtikelInfoWithArtikelKey>
    {
        /// <summary>
        /// Shared relocation state. It supplies the UmlagerungsPlatz and receives the selected
        /// article, the whole-place request or the empty-place signal.
        /// </summary>
        private readonly ISammelUmlagerung _sammelUmlagerung;

        public SelectArtikelForZielPlatzViewModel(IPageViewModelParams parameters, ISammelUmlagerung sammelUmlagerung,
            IGetAllArtikelAufWarenLagerPlatzByKeywordServiceRequest getAllArtikelAufWarenLagerPlatzByKeywordServiceRequest,
            IGetAllArtikelAufWarenLagerPlatzServiceRequest getAllArtikelAufWarenLagerPlatzServiceRequest)
            : base(parameters, getAllArtikelAufWarenLagerPlatzByKeywordServiceRequest, getAllArtikelAufWarenLagerPlatzServiceRequest)
        {
            _sammelUmlagerung = sammelUmlagerung ?? throw new ArgumentNullException(nameof(sammelUmlagerung));
            // Lists the intermediate place, not the source; a missing UmlagerungsPlatz gives
            // PlatzId 0.
            getAllArtikelAufWarenLagerPlatzByKeywordServiceRequest.PlatzId = sammelUmlagerung?.UmlagerungsPlatz?.Key ?? 0;
            getAllArtikelAufWarenLagerPlatzServiceRequest.PlatzId = sammelUmlagerung?.UmlagerungsPlatz?.Key ?? 0;
            ArtikelEingabe.DoCheckForMhdLizenz = false;
            Title = LocalizationProvider.Localize("SammelUmlagerung_SelectArtikelForZielPlatz_Title");
            Instruction = LocalizationProvider.Localize("SammelUmlagerung_SelectArtikelForZielPlatz_Instruction", sammelUmlagerung.UmlagerungsPlatz?.Name);
            ArtikelAufPlatzListViewModel.Title = LocalizationProvider.Localize("SammelUmlagerung_SelectArtikelForZielPlatz_ArtikelAufPlatz_Title", sammelUmlagerung.UmlagerungsPlatz?.Name);
            KompletterPlatzButtonText = LocalizationProvider.Localize("SammelUmlagerung_SelectArtikelForZielPlatz_KompletterPlatz_Button_Text");
        }

        public string Instruction { get; set; }

        protected override void OnAppearing(bool isPushed)
        {
            base.OnAppearing(isPushed);
            // Uses a different right than the source-place page; it is evaluated again each time
            // the page appears.
            KompletterPlatzCommand.Enabled = UserStateViewModel.UserState.HasRight(WMS.MobileApp.Model.Berechtigung.MobileRechtKey.SammelUmlagerungKomplettenWagen);
        }

        protected override void ArtikelAufPlatzListViewModel_OnThrewException(Exception exception)
        {
            // The exact type is compared, so a subclass of NotFoundException is not treated as an
            // empty place and goes to the base handler.
            if (exception.GetType() == typeof(NotFoundException))
            {
                // An empty intermediate place is a normal outcome here, so the method returns
                // without the base error handling.
                _sammelUmlagerung.ArtikelAufUmlagerungsPlatzEmpty();
                return;
            }

            base.ArtikelAufPlatzListViewModel_OnThrewException(exception);
        }

        protected override void ContinueWithArtikelEingabe(WarenBuchungArtikel<ArtikelAufPlatzMitMhdChargen, WarenBuchungArtikelInfoWithArtikelKey> buchungArtikel)
        {
            // The chosen article is passed on as the first one for the target place; what follows
            // is decided by _sammelUmlagerung.
            _sammelUmlagerung.SetFirstArtikelForZielplatz(buchungArtikel);
        }

        protected override KeyObject GetCurrentObjekt(VorlagensetTyp mobileVorlagensetTyp)
        {
            // The object offered for printing is always the UmlagerungsPlatz, regardless of
            // template type.
            return _sammelUmlagerung.UmlagerungsPlatz;
        }

        protected override void KompletterPlatz()
        {
            _sammelUmlagerung.KomplettenPlatzAufZielPlatzUmlagern();
        }
    }
}
