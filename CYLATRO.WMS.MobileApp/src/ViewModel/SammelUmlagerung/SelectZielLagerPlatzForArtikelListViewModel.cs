/*
 * Selects the target storage place for articles gathered in a collective transfer. It reuses the
 * Umlagerung variant of this page, fed with the UmlagerungAufZielPlatz part of the shared
 * ISammelUmlagerung and the keyword article search. This type only supplies localized texts, the
 * per-article view model type and a page-specific not-found message; lookup, lists and booking
 * stay with the base class.
 */
using System;
using CYLATRO.MobileApp.Shared.Core;
using CYLATRO.MobileApp.Shared.Core.Data.Exceptions;
using CYLATRO.WMS.MobileApp.Domain.SammelUmlagerung;
using CYLATRO.WMS.MobileApp.Model.Artikel;
using CYLATRO.WMS.MobileApp.Model.WarenBuchung;
using CYLATRO.WMS.MobileApp.Model.WarenLagerPlatz;
using CYLATRO.WMS.MobileApp.Service.Requests;
using CYLATRO.WMS.MobileApp.ViewModel.Base;
using CYLATRO.WMS.MobileApp.ViewModel.Generic;
using CYLATRO.WMS.MobileApp.ViewModel.Umlagerung;

namespace CYLATRO.WMS.MobileApp.ViewModel.SammelUmlagerung
{
    public class SelectZielLagerPlatzForArtikelListViewModel : SelectZielLagerPlatzForArtikelListForUmlagerungViewModel<WarenBuchungArtikelInfoWithArtikelKey>
    {

        /// <summary>
        /// sammelUmlagerung is not null-checked here; when it is null, the base receives null for
        /// the transfer object.
        /// </summary>
        public SelectZielLagerPlatzForArtikelListViewModel(
            IPageViewModelParams parameters,
            ILagerPlatzServiceRequest selectLagerPlatz,
            IGetAllArtikelAufWarenLagerPlatzByKeywordServiceRequest
                getAllArtikelAufWarenLagerPlatzByKeywordServiceRequest,
            ISammelUmlagerung sammelUmlagerung) : base(
            parameters,
            selectLagerPlatz,
            sammelUmlagerung?.UmlagerungAufZielPlatz,
            getAllArtikelAufWarenLagerPlatzByKeywordServiceRequest
        )
        {
            Title = LocalizationProvider.Localize("SammelUmlagerung_SelectZielLagerPlatzForArtikelList_Title");
            Instruction =
                LocalizationProvider.Localize("SammelUmlagerung_SelectZielLagerPlatzForArtikelList_Instruction");
            LagerPlatzTitle =
                LocalizationProvider.Localize("SammelUmlagerung_SelectZielLagerPlatzForArtikelList_LagerPlatz");
            CommentTitle = LocalizationProvider.Localize("SammelUmlagerung_SelectZielLagerPlatzForArtikelList_Comment");
            MengeTitle = LocalizationProvider.Localize("SammelUmlagerung_SelectZielLagerPlatzForArtikelList_Menge");
            SubmitButtonText =
                LocalizationProvider.Localize("SammelUmlagerung_SelectZielLagerPlatzForArtikelList_Submit_Button_Title");

            // The titles label the two base lists that separate empty and occupied places.
            LeerePlaetzeViewModel.Title =
                LocalizationProvider.Localize("SammelUmlagerung_SelectZielLagerPlatzForArtikelList_LeerePlaetze");
            BelegtePlaetzeViewModel.Title =
                LocalizationProvider.Localize("SammelUmlagerung_SelectZielLagerPlatzForArtikelList_BelegtePlaetze");
        }

        /// <summary>
        /// Each booking article is wrapped in the Umlagerung namespace's
        /// WarenBuchungArtikelViewModel, closed over WarenBuchungArtikelInfoWithArtikelKey and
        /// created with the article as its argument.
        /// </summary>
        protected override WarenBuchungArtikelViewModel<ArtikelAufPlatzMitMhdChargen, WarenBuchungArtikelInfoWithArtikelKey> CreateArtikelViewModel(
            WarenBuchungArtikel<ArtikelAufPlatzMitMhdChargen, WarenBuchungArtikelInfoWithArtikelKey>
                warenBuchungArtikel)
        {
            return CreateViewModel<Umlagerung.WarenBuchungArtikelViewModel<WarenBuchungArtikelInfoWithArtikelKey>>(
                warenBuchungArtikel);
        }

        /// <summary>
        /// As on the source-place page, only an exact NotFoundException gets the page-specific
        /// message; anything else goes to ExceptionHandler.
        /// </summary>
        protected override void LagerPlatz_OnThrewException(Exception e)
        {
            if (e.GetType() == typeof(NotFoundException))
            {
                var message =
                    LocalizationProvider.Localize(
                        "SammelUmlagerung_SelectZielLagerPlatzForArtikelList_LagerPlatzNotFound");
                TextBroadcastService.Broadcast(TextBroadcastType.Error, message);

                return;
            }

            ExceptionHandler.HandleException(e);
        }
    }
}
