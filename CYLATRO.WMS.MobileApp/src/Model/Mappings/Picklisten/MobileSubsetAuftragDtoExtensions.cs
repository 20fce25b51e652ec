/*
 * Maps a subset order entry for picking, renaming several fields on the way into the app model.
 */
using CYLATRO.WMS.MobileApp.Model.Picklisten;
using CYLATRO.WMS.Mobile.Contracts.Keys;
using CYLATRO.WMS.Mobile.Contracts.TransferObjects.Picklisten;

namespace CYLATRO.WMS.MobileApp.Model.Mappings.Picklisten
{
    public static class MobileSubsetAuftragDtoExtensions
    {
        public static SubsetAuftrag Map(this MobileSubsetAuftragDto source)
        {
            // Stueckzahl becomes StueckzahlAuftrag and LagerFactor becomes BestandFactor.
            // AuftragPosKey is passed through unchanged, while PicklistePosKey is unwrapped to its
            // number, with 0 when null.
            return new SubsetAuftrag
            {
                StueckzahlAuftrag = source.Stueckzahl,
                BestandFactor = source.LagerFactor,
                SubsetDimensionen = source.SubsetDimensionen,
                AuftragPosKey = source.AuftragPosKey,
                PicklistePosKey = source.PicklistePosKey?.kPicklistePos ?? 0,
                AuftragsNummer = source.AuftragsNummer
            };
        }
    }
}
