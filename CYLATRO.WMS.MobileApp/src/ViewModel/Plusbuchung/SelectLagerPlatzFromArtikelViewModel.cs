/*
 * Plusbuchung bin selection that starts from a known article. The base supplies the occupied-bin
 * list and the article input, and this class adds a list of empty-bin suggestions for the same
 * article. Picking an entry or typing a bin ends in one of two EingabeFinished overloads. Both
 * enforce the mandatory comment, then pass the comment, the article info and the bin on to
 * Plusbuchung.PerformPlusbuchung. The empty-bin list is connected to the selection and error
 * handlers only while the page is visible.
 */
using System;
using CYLATRO.MobileApp.Shared.Core.Data.Exceptions;
using CYLATRO.MobileApp.Shared.Core.ViewModel.Components;
using CYLATRO.WMS.MobileApp.Domain.Plusbuchung;
using CYLATRO.WMS.MobileApp.Model.Artikel;
using CYLATRO.WMS.MobileApp.Model.WarenBuchung;
using CYLATRO.WMS.MobileApp.Model.WarenLagerPlatz;
using CYLATRO.WMS.MobileApp.Service.Requests;
using CYLATRO.WMS.MobileApp.Service.Requests.Wareneingang;
using CYLATRO.WMS.MobileApp.ViewModel.Base;
using CYLATRO.WMS.MobileApp.ViewModel.Components;
using CYLATRO.WMS.MobileApp.ViewModel.Generic;
using CYLATRO.WMS.MobileApp.ViewModel.Wareneingang;
using CYLATRO.MobileApp.Shared.Core;

namespace CYLATRO.WMS.MobileApp.ViewModel.Plusbuchung
{
    public class SelectLagerPlatzFromArtikelViewModel : SelectLagerPlatzFromArtikelViewModel<WarenBuchungArtikelInfoWithSeriennummer>
    {
        public SelectLagerPlatzFromArtikelViewModel(IPageViewModelParams parameters, IPlusbuchung plusbuchung, IGetArtikelByIdAndLagerplatzAsync warenLagerPlatzByArtikel) : base(parameters, warenLagerPlatzByArtikel)
        {
            Plusbuchung = plusbuchung ?? throw new ArgumentNullException(nameof(plusbuchung));

            // The request of this sub list is filtered by ArtikelId, which SetArtikel fills in
            // from the chosen article.
            LeerePlaetzeViewModel = CreateSubViewModel<ServiceListRequestListViewModel<EmptyWarenLagerPlatzVorschlag, LeererPlatzVorschlagViewModel, ILeerePlaetzeFuerArtikelServiceRequest>>();

            // Shown because both finish paths may demand a comment when the user's options make it
            // mandatory.
            ArtikelEingabe.IsCommentVisible = true;

            Title = LocalizationProvider.Localize("Plusbuchung_SelectLagerPlatz_Title");

            BelegtePlaetzeViewModel.Title = LocalizationProvider.Localize("Plusbuchung_SelectLagerPlatz_BelegtePlaetze");
            LeerePlaetzeViewModel.Title = LocalizationProvider.Localize("Plusbuchung_SelectLagerPlatz_LeerePlaetze");
        }

        public IPlusbuchung Plusbuchung { get; }

        public ServiceListRequestListViewModel<EmptyWarenLagerPlatzVorschlag, LeererPlatzVorschlagViewModel, ILeerePlaetzeFuerArtikelServiceRequest> LeerePlaetzeViewModel { get; }

        /// <summary>
        /// Keeps the empty-bin request pointed at the same article as the base. The article must
        /// not be null, since its Key is read without a check.
        /// </summary>
        public override void SetArtikel(Artikel artikel)
        {
            base.SetArtikel(artikel);
            LeerePlaetzeViewModel.ServiceListRequest.ArtikelId = artikel.Key;
        }

        protected override void OnAppearing(bool isPushed)
        {
            base.OnAppearing(isPushed);

            // Selecting an empty-bin suggestion goes to PlaetzeViewModel_OnSelectedItemChanged,
            // and load failures go to this class's LagerPlatz_OnThrewException.
            LeerePlaetzeViewModel.OnSelectedItemChanged += PlaetzeViewModel_OnSelectedItemChanged;
            LeerePlaetzeViewModel.ServiceListRequest.OnThrewException += LagerPlatz_OnThrewException;

            // Runs on every appearance, but through RefreshIfBlank rather than a forced refresh.
            LeerePlaetzeViewModel.RefreshIfBlank();
        }

        protected override void OnDisappearing(bool isPopped)
        {
            base.OnDisappearing(isPopped);

            // Any pending load is cancelled before the handlers are removed, so a page no longer
            // shown does not react to a late result or error.
            LeerePlaetzeViewModel.ServiceListRequest.Cancel();
            LeerePlaetzeViewModel.ServiceListRequest.OnThrewException -= LagerPlatz_OnThrewException;
            LeerePlaetzeViewModel.OnSelectedItemChanged -= PlaetzeViewModel_OnSelectedItemChanged;
        }

        /// <summary>
        /// Path for a typed bin. Only the entered bin name is known here, so a WarenLagerPlatz with
        /// just Name set is handed on. The comment check uses IsNullOrEmpty, so a comment made only
        /// of spaces passes.
        /// </summary>
        protected override void EingabeFinished(WarenBuchungArtikel<Artikel, WarenBuchungArtikelInfoWithSeriennummer> buchungArtikel)
        {
            if (UserStateViewModel?.UserState?.Options?.IstKommentarPflichtPlusbuchung == true && string.IsNullOrEmpty(ArtikelEingabe.Comment))
            {
                var message = LocalizationProvider.Localize("Plusbuchung_SelectArtikel_Kommentar_Fehlt");
                TextBroadcastService.Broadcast(TextBroadcastType.Warning, message);
                ArtikelEingabe.SetFocus(nameof(ArtikelEingabe.Comment));
                return;
            }

            // Reached only when the comment rule is met; the comment is stored before the booking
            // is triggered.
            Plusbuchung.Comment = ArtikelEingabe.Comment;
            Plusbuchung.PerformPlusbuchung(buchungArtikel.ArtikelInfo, new WarenLagerPlatz { Name = ArtikelEingabe.Lagerplatz });
        }

        /// <summary>
        /// A bin picked from a list arrives already resolved; the comment rule is checked on
        /// this path as well.
        /// </summary>
        protected override void EingabeFinished(WarenBuchungArtikel<ArtikelAufPlatzMitMhdChargen, WarenBuchungArtikelInfoWithSeriennummer> buchungArtikel, WarenLagerPlatz warenLagerPlatz)
        {
            if (UserStateViewModel?.UserState?.Options?.IstKommentarPflichtPlusbuchung == true && string.IsNullOrEmpty(ArtikelEingabe.Comment))
            {
                var message = LocalizationProvider.Localize("Plusbuchung_SelectArtikel_Kommentar_Fehlt");
                TextBroadcastService.Broadcast(TextBroadcastType.Warning, message);
                ArtikelEingabe.SetFocus(nameof(ArtikelEingabe.Comment));
                return;
            }

            Plusbuchung.Comment = ArtikelEingabe.Comment;
            // Unlike the typed path, the bin object received from the list is passed on as it is.
            Plusbuchung.PerformPlusbuchung(buchungArtikel.ArtikelInfo, warenLagerPlatz);
        }

        protected override void LagerPlatz_OnThrewException(Exception e)
        {
            // GetType is compared exactly, so only a NotFoundException itself gets the friendly
            // warning; subclasses and every other error go to the general handler.
            if (e.GetType() == typeof(NotFoundException))
            {
                TextBroadcastService.Broadcast(TextBroadcastType.Warning,
                    LocalizationProvider.Localize("Plusbuchung_SelectLagerPlatz_BelegterPlatzNotFound"));
            }
            else
            { 
                ExceptionHandler.HandleException(e);
            }
        }

        protected override void UnsetSelectedListItem()
        {
            // Also clears the empty-bin selection, so neither list keeps a selected entry.
            base.UnsetSelectedListItem();
            LeerePlaetzeViewModel.SelectedItem = null;
        }
    }
}
