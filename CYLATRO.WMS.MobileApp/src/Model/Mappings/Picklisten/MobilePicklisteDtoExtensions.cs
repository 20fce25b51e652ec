/*
 * Converts a pick list summary into the app model. It unwraps the key, casts the numeric type
 * codes to the app's enums and maps the active user when one is set.
 */
using CYLATRO.WMS.MobileApp.Model.Benutzer;
using CYLATRO.WMS.MobileApp.Model.Mappings.Benutzer;
using CYLATRO.WMS.MobileApp.Model.Picklisten;
using CYLATRO.WMS.Mobile.Contracts.Keys;
using CYLATRO.WMS.Mobile.Contracts.TransferObjects.Picklisten;

namespace CYLATRO.WMS.MobileApp.Model.Mappings.Picklisten
{
    public static class MobilePicklisteDtoExtensions
    {
        public static Pickliste Map(this MobilePicklisteDto source)
        {
            // The enum casts are plain numeric casts, so a code with no matching enum member still
            // converts without error. The DTO's Zeitstempel becomes LastChange. A null
            // PicklisteKey gives 0, and a null ActiveUser stays null.
            return new Pickliste
            {
                Key = source.PicklisteKey?.kPickliste ?? 0,
                Name = source.Name,
                PicklisteNr = source.PicklisteNr,
                Color = source.Color,
                PicklistenVorlagenTyp = (PicklistenVorlageTyp)source.PicklistenVorlagenTyp,
                PicklistenTyp = (PicklistenTyp)source.PicklistenTyp,
                AnzahlAuftrage = source.AnzahlAuftrage,
                ArtikelMenge = source.ArtikelMenge,
                ArtikelMengeGepickt = source.ArtikelMengeGepickt,
                LastChange = source.Zeitstempel,
                Kommentar = source.Kommentar,
                Prio = source.Prio,
                ActiveUser = source.ActiveUser?.Map()
            };
        }
    }
}
