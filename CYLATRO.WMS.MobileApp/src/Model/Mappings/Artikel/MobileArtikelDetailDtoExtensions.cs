/*
 * Copies an article detail DTO's Name, CustomName and Value one-to-one into the app's
 * ArtikelDetail; a null source throws.
 */
using CYLATRO.WMS.Mobile.Contracts.TransferObjects.Artikel;
using CYLATRO.WMS.MobileApp.Model.Artikel;

namespace CYLATRO.WMS.MobileApp.Model.Mappings.Artikel
{
    public static class MobileArtikelDetailDtoExtensions
    {
        public static ArtikelDetail Map(this MobileArtikelDetailDto source)
        {
            return new ArtikelDetail
            {
                Name = source.Name,
                CustomName = source.CustomName,
                Value = source.Value
            };
        }
    }
}
