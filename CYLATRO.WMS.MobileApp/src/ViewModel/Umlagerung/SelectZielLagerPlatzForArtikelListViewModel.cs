/*
 * Target-location step of a relocation for a list of articles. The constructor only sets localized
 * texts for the screen and for its lists of empty and occupied locations. On top of the base it
 * adds three things: article rows built with the relocation-specific row view model, a required
 * comment when the user options demand one, and a specific not-found message.
 */
using System;
using CYLATRO.MobileApp.Shared.Core;
using CYLATRO.MobileApp.Shared.Core.Data.Exceptions;
using CYLATRO.WMS.MobileApp.Domain.Umlagerung;
using CYLATRO.WMS.MobileApp.Model.Artikel;
using CYLATRO.WMS.MobileApp.Model.WarenBuchung;
using CYLATRO.WMS.MobileApp.Model.WarenLagerPlatz;
using CYLATRO.WMS.MobileApp.Service.Requests;
using CYLATRO.WMS.MobileApp.ViewModel.Base;
using CYLATRO.WMS.MobileApp.ViewModel.Generic;

namespace CYLATRO.WMS.MobileApp.ViewModel.Umlagerung
{
    public class SelectZielLagerPlatzForArtikelListViewModel : SelectZielLagerPlatzForArtikelListForUmlagerungViewModel<WarenBuchungArtikelInfoWithArtikelKey>
    {
        public SelectZielLagerPlatzForArtikelListViewModel(
            IPageViewModelParams parameters,
            ILagerPlatzServiceRequest selectLagerPlatz,
            IGetAllArtikelAufWarenLagerPlatzByKeywordServiceRequest getAllArtikelAufWarenLagerPlatzByKeywordServiceRequest,
            IUmlagerung<WarenBuchungArtikelInfoWithArtikelKey> umlagerung)
            : base(parameters, selectLagerPlatz, umlagerung, getAllArtikelAufWarenLagerPlatzByKeywordServiceRequest)
        {
            Title = LocalizationProvider.Localize(
                nameof(Resource.Umlagerung_SelectZielLagerPlatzForArtikelList_Title));
            Instruction = LocalizationProvider.Localize(
                nameof(Resource.Umlagerung_SelectZielLagerPlatzForArtikelList_Instruction));
            LagerPlatzTitle = LocalizationProvider.Localize(
                nameof(Resource.Umlagerung_SelectZielLagerPlatzForArtikelList_LagerPlatz));
            CommentTitle = LocalizationProvider.Localize(
                nameof(Resource.Umlagerung_SelectZielLagerPlatzForArtikelList_Comment));
            MengeTitle = LocalizationProvider.Localize(
                nameof(Resource.Umlagerung_SelectZielLagerPlatzForArtikelList_Menge));
            SubmitButtonText = LocalizationProvider.Localize(
                nameof(Resource.Umlagerung_SelectZielLagerPlatzForArtikelList_Submit_Button_Title));
            LeerePlaetzeViewModel.Title = LocalizationProvider.Localize(
                nameof(Resource.Umlagerung_SelectZielLagerPlatzForArtikelList_LeerePlaetze));
            BelegtePlaetzeViewModel.Title =
                LocalizationProvider.Localize(
                    nameof(Resource.Umlagerung_SelectZielLagerPlatzForArtikelList_BelegtePlaetze));
        }

        /// <summary>
        /// Rows use the relocation row view model, whose quantity text shows the amount being moved
        /// against the amount still free.
        /// </summary>
        protected override WarenBuchungArtikelViewModel<ArtikelAufPlatzMitMhdChargen, WarenBuchungArtikelInfoWithArtikelKey>
            CreateArtikelViewModel(WarenBuchungArtikel<ArtikelAufPlatzMitMhdChargen, WarenBuchungArtikelInfoWithArtikelKey> warenBuchungArtikel) =>
            CreateViewModel<WarenBuchungArtikelViewModel<WarenBuchungArtikelInfoWithArtikelKey>>(warenBuchungArtikel);

        /// <summary>
        /// Checks the comment rule before handing the chosen location to the base. If the rule
        /// fails, the location is not applied.
        /// </summary>
        protected override void SetLagerPlatz(WarenLagerPlatz lagerPlatz)
        {
            // The rule applies only when the option is exactly true, so a missing user state,
            // missing options or a missing value skip the check. A null, empty or whitespace-only
            // comment counts as missing.
            if (UserStateViewModel?.UserState?.Options?.IstKommentarPflichtUmlagerung == true &&
                string.IsNullOrWhiteSpace(GetComment()))
            {
                var errorMessage =
                    LocalizationProvider.Localize(nameof(Resource
                        .Umlagerung_SelectZielLagerPlatzForArtikelList_Kommentar_Fehlt));
                TextBroadcastService.Broadcast(TextBroadcastType.Error, errorMessage);
                // Focus moves to the comment field so the user can enter one, and the method
                // returns without applying the location.
                SetFocus(nameof(Comment));
                return;
            }
            // When a comment is given or not required, the base goes on with the chosen location.
            base.SetLagerPlatz(lagerPlatz);
        }

        protected override void LagerPlatz_OnThrewException(Exception e)
        {
            // The type check is exact, so subclasses of NotFoundException are passed to
            // ExceptionHandler instead of getting this message.
            if (e.GetType() == typeof(NotFoundException))
            {
                var errorMessage = LocalizationProvider.Localize(
                    nameof(Resource.Umlagerung_SelectZielLagerPlatzForArtikelList_LagerPlatzNotFound));
                TextBroadcastService.Broadcast(TextBroadcastType.Error, errorMessage);
                return;
            }

            ExceptionHandler.HandleException(e);
        }
    }
}
