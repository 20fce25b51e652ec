/*
 * Converts a pick list template into the app model, unwrapping its order and template keys and
 * casting its type code to the app's enum.
 */
using CYLATRO.WMS.MobileApp.Model.Picklisten;
using CYLATRO.WMS.Mobile.Contracts.Keys;
using CYLATRO.WMS.Mobile.Contracts.TransferObjects.Picklisten;

namespace CYLATRO.WMS.MobileApp.Model.Mappings.Picklisten
{
    public static class MobilePicklistenVorlageDtoExtensions
    {
        public static PicklistenVorlage Map(this MobilePicklistenVorlageDto source)
        {
            // A null AuftragKey or PicklistenVorlageKey becomes 0. The type cast accepts any
            // number, including codes that have no named enum member.
            return new PicklistenVorlage
            {
                Name = source.Name,
                AuftragKey = source.AuftragKey?.kAuftrag ?? 0,
                AnzahlReservierterAuftraege = source.AnzahlReservierterAuftraege,
                Color = source.Color,
                PicklistenVorlagenTyp = (PicklistenVorlageTyp)source.PicklistenVorlagenTyp,
                Key = source.PicklistenVorlageKey?.kPicklisteVorlage ?? 0,
                Kommentar = source.Kommentar,
                QuickSlot = source.QuickSlot
            };
        }
    }
}
