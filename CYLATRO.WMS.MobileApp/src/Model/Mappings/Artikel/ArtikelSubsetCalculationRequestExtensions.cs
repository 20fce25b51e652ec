/*
 * Converts an app-side subset calculation request into its contract DTO, mapping each entry of
 * Values with its own Map extension; a null Values list stays null and a null request throws.
 */
using System.Linq;
using CYLATRO.WMS.Mobile.Contracts.TransferObjects.Artikel;
using CYLATRO.WMS.MobileApp.Model.Artikel;

namespace CYLATRO.WMS.MobileApp.Model.Mappings.Artikel
{
    public static class ArtikelSubsetCalculationRequestExtensions
    {
        public static MobileArtikelSubsetCalculationRequestDto Map(this ArtikelSubsetCalculationRequest source)
        {
            return new MobileArtikelSubsetCalculationRequestDto
            {
                Values = source.Values?.Select(item => item.Map()).ToList()
            };
        }
    }
}
