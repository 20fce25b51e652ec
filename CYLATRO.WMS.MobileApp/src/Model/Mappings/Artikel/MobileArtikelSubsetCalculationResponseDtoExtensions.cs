/*
 * Turns a subset calculation response DTO into the app model; BestandsFaktor is the one value
 * carried over, and a null response throws.
 */
using CYLATRO.WMS.Mobile.Contracts.TransferObjects.Artikel;
using CYLATRO.WMS.MobileApp.Model.Artikel;

namespace CYLATRO.WMS.MobileApp.Model.Mappings.Artikel
{
    public static class MobileArtikelSubsetCalculationResponseDtoExtensions
    {
        public static ArtikelSubsetCalculationResponse Map(this MobileArtikelSubsetCalculationResponseDto source)
        {
            return new ArtikelSubsetCalculationResponse
            {
                BestandsFaktor = source.BestandsFaktor
            };
        }
    }
}
