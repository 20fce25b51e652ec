/*
 * Converts a MobileClientWarenLagerOptionsDto into the app's ClientWarenLagerOptions in a single
 * object initializer. Most flags are copied unchanged. The delivery-note input mode and the
 * inventory period are cast into app types, and the goods-in and returns storage-place keys are
 * unwrapped to plain ids. Nothing else is validated or defaulted, so the result mirrors the DTO
 * field for field.
 */
using CYLATRO.WMS.Mobile.Contracts.TransferObjects.WarenLager.Options;
using CYLATRO.WMS.MobileApp.Model.Dashboard;
using CYLATRO.WMS.MobileApp.Model.WarenLager.Options;

namespace CYLATRO.WMS.MobileApp.Model.Mappings.WarenLager.Options
{
    /// <summary>
    /// This is the only extension in the class. A new option needs a property on both the DTO and
    /// the model and an entry in the initializer below, or the model keeps its default value.
    /// </summary>
    public static class MobileClientWarenLagerOptionsDtoExtensions
    {
        /// <summary>
        /// WeWarenLagerPlatz and RetourenWarenLagerPlatz become 0 when the DTO carries no key
        /// object, so this mapping never yields null for them, and a check for a configured place
        /// has to test for 0. LieferscheinEingabe and CreateInventurMobilePeriod are converted with
        /// explicit casts from the DTO's types, so their values carry over without any lookup. A
        /// null source throws on the first property read.
        /// </summary>
        public static ClientWarenLagerOptions Map(this MobileClientWarenLagerOptionsDto source) =>
            new ClientWarenLagerOptions
            {
                IstPickenMobileBoxenFuellenBestaetigen = source.IstPickenMobileBoxenFuellenBestaetigen,
                IstPickenMobileMengeBestaetigen = source.IstPickenMobileMengeBestaetigen,
                IstPickenMobileBoxenDirektTauschen = source.IstPickenMobileBoxenDirektTauschen,
				IstPickenMobileOhneScan = source.IstPickenMobileOhneScan,
				IstWeEkEingabe = source.IstWeEkEingabe,
                LieferscheinEingabe = (global::CYLATRO.WMS.MobileApp.Model.WarenLager.Options.LieferscheinEingabeStatus)source.LieferscheinEingabe,
                IstSelectPlatzByTouch = source.IstSelectPlatzByTouch,
                WeWarenLagerPlatz = source.WeWarenLagerPlatz?.kWarenLagerPlatz ?? 0,
                IstCreateInventurNumberOfPlatzManuel = source.IstCreateInventurNumberOfPlatzManuel,
                IsWmsLager = source.IsWmsLager,
                IstProzessChargenAktiv = source.IstProzessChargenAktiv,
                IstProzessMhdAktiv = source.IstProzessMhdAktiv,
                IstVersandprozessEazyShippingAktiv = source.IstVersandprozessEazyShippingAktiv,
                IstVersandboxenProzessAktiv = source.IstVersandboxenProzessAktiv,
                IstVersandboxenProzessmitRoKoAktiv = source.IstVersandboxenProzessmitRoKoAktiv,
                IstVersandprozessRoKoAktiv = source.IstVersandprozessRoKoAktiv,
                IstKommentarPflichtMinusbuchung = source.IstKommentarPflichtMinusbuchung,
                IstKommentarPflichtPlusbuchung = source.IstKommentarPflichtPlusbuchung,
                IstKommentarPflichtUmlagerung = source.IstKommentarPflichtUmlagerung,
                IstKommentarPflichtInventur = source.IstKommentarPflichtInventur,
                IstKommentarPflichtArtikelZustandAendern = source.IstKommentarPflichtArtikelZustandAendern,
                IstUeberlieferungAllowed = source.IstUeberlieferungAllowed,
                IstUeberlieferungNachfragen = source.IstUeberlieferungNachfragen,
                IsCreateInventurActive = source.IsCreateInventurActive,
                CreateInventurMobilePeriod = (TimeInterval)source.CreateInventurMobilePeriod,
                CreateInventurMobileInterval = source.CreateInventurMobileInterval,
                IstWareingangBestellungAnzeigen = source.IstWareingangBestellungAnzeigen,
                IstWareingangOhneScan = source.IstWareingangOhneScan,
                IstNachschubOhneScan = source.IstNachschubOhneScan,
                IstLagerplatzBestaetigenActive = source.IstLagerplatzBestaetigenActive,
                IsAutoStoreAvailable = source.IsAutoStoreAvailable,
                AutoStoreContentCapacitySteps = source.AutoStoreContentCapacitySteps,
                RetourenWarenLagerPlatz = source.RetourenWarenLagerPlatz?.kWarenLagerPlatz ?? 0,
                VersandHinweisBestaetigen = source.VersandHinweisBestaetigen,
                IstPermanentInventurProcedureDirekt = source.IstPermanentInventurProcedureDirekt,
                IstPermanentInventurProcedureSkip = source.IstPermanentInventurProcedureSkip,
                IstPermanentInventurCheckList = source.IstPermanentInventurCheckList,
                IsMixMhdChargenHinweisEnabled = source.IsMixMhdChargenHinweisEnabled,
                IstMobileInventurOhneVorladen = source.IstMobileInventurOhneVorladen
            };
    }
}
