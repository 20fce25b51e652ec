/*
 * Source-location step of a relocation that starts from an article: the base looks up the
 * locations that hold that article. When entry finishes, the chosen article and location are
 * written to the shared relocation object as its source. A not-found lookup becomes a localized
 * error message, and any other exception goes to the general exception handler.
 */
using System;
using CYLATRO.MobileApp.Shared.Core;
using CYLATRO.MobileApp.Shared.Core.Data.Exceptions;
using CYLATRO.MobileApp.Shared.Core.Properties;
using CYLATRO.WMS.MobileApp.Domain.Umlagerung;
using CYLATRO.WMS.MobileApp.Model;
using CYLATRO.WMS.MobileApp.Model.Artikel;
using CYLATRO.WMS.MobileApp.Model.WarenBuchung;
using CYLATRO.WMS.MobileApp.Model.WarenLagerPlatz;
using CYLATRO.WMS.MobileApp.Service.Requests;
using CYLATRO.WMS.MobileApp.ViewModel.Base;
using CYLATRO.WMS.MobileApp.ViewModel.Generic;

namespace CYLATRO.WMS.MobileApp.ViewModel.Umlagerung
{
    public class SelectQuellLagerPlatzPlatzFromArtikelViewModel :
        SelectLagerPlatzFromArtikelViewModel<WarenBuchungArtikelInfoWithArtikelKey>
    {
        public SelectQuellLagerPlatzPlatzFromArtikelViewModel([NotNull]IPageViewModelParams parameters,
            [NotNull]IUmlagerung<WarenBuchungArtikelInfoWithArtikelKey> umlagerung,
            [NotNull]IGetArtikelByIdAndLagerplatzAsync warenLagerPlatzByArtikel)
            : base(parameters, warenLagerPlatzByArtikel)
        {
            Umlagerung = umlagerung ?? throw new ArgumentNullException(nameof(umlagerung));
            // Entry here requires the MHD or batch to be available, and the MHD licence check is
            // skipped.
            ArtikelEingabe.ProofMhdChargeIsAvailable = true;
            ArtikelEingabe.DoCheckForMhdLizenz = false;
            Title = LocalizationProvider.Localize(
                nameof(Resource.Umlagerung_SelectQuellLagerPlatz_Title));

            BelegtePlaetzeViewModel.Title =
                LocalizationProvider.Localize(
                    nameof(Resource.Umlagerung_SelectQuellLagerPlatz_BelegtePlaetze));
        }

        public IUmlagerung<WarenBuchungArtikelInfoWithArtikelKey> Umlagerung { get; }

        /// <summary>
        /// The base calls this once article and location are both chosen, and the relocation object
        /// records them as the source.
        /// </summary>
        protected override void EingabeFinished(WarenBuchungArtikel<ArtikelAufPlatzMitMhdChargen, WarenBuchungArtikelInfoWithArtikelKey> buchungArtikel, [NotNull]WarenLagerPlatz warenLagerPlatz)
        {
            Umlagerung.SetQuellLagerplatz(buchungArtikel, warenLagerPlatz);
        }

        protected override void LagerPlatz_OnThrewException(Exception e)
        {
            // The type comparison is exact, so subclasses of NotFoundException do not match here
            // and go to ExceptionHandler.
            if (e.GetType() == typeof(NotFoundException))
            {
                var errorMessage = LocalizationProvider.Localize(
                    nameof(Resource.Umlagerung_SelectQuellLagerPlatz_BelegterPlatzNotFound));
                TextBroadcastService.Broadcast(TextBroadcastType.Error, errorMessage);
                return;
            }

            ExceptionHandler.HandleException(e);
        }
    }
}
