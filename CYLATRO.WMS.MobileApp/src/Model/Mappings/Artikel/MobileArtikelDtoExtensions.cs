/*
 * Maps an article DTO to the app's Artikel: the key object becomes kArtikel, or 0 when absent, and
 * each Hinweise entry passes through its own Map, with a null list staying null.
 */
using CYLATRO.WMS.Mobile.Contracts.TransferObjects.Artikel;
using CYLATRO.WMS.MobileApp.Model.Artikel;
using System.Linq;

namespace CYLATRO.WMS.MobileApp.Model.Mappings.Artikel
{
    public static class MobileArtikelDtoExtensions
    {
        public static Model.Artikel.Artikel Map(this MobileArtikelDto source)
        {
            return new Model.Artikel.Artikel
            {
                Name = source.Name,
                Nummer = source.Nummer,
                Barcode = source.Barcode,
                Key = source.ArtikelKey?.kArtikel ?? 0,
                Hinweise = source.Hinweise?.Select(item => item.Map()).ToList()
            };
        }
    }
}
