/*
 * Maps an ArtikelFromBestellung on top of the shared MapToArtikelWithLagerbestandInfo result,
 * which is assigned first, then adds Menge and MengeGeliefert unchanged.
 */
using CYLATRO.WMS.Mobile.Contracts.TransferObjects.Artikel;
using CYLATRO.WMS.MobileApp.Model.Artikel;

namespace CYLATRO.WMS.MobileApp.Model.Mappings.Artikel
{
    public static class MobileArtikelFromBestellungDtoExtensions
    {
        public static ArtikelFromBestellung Map(this MobileArtikelFromBestellungDto source)
        {
            var result = new ArtikelFromBestellung();
            result.AssignValuesFrom(source.MapToArtikelWithLagerbestandInfo());
            result.Menge = source.Menge;
            result.MengeGeliefert = source.MengeGeliefert;
            return result;
        }
    }
}
