/*
 * Maps an ArtikelInBox on top of MobileArtikelWithZustandDtoExtensions.Map applied to the same
 * source, rather than MapToArtikelWithLagerbestandInfo, then adds MengeAktuell and
 * MengeInsgesammt.
 */
using CYLATRO.WMS.Mobile.Contracts.TransferObjects.Artikel;
using CYLATRO.WMS.MobileApp.Model.Artikel;
using CYLATRO.WMS.MobileApp.Model.Mappings.Zustand;

namespace CYLATRO.WMS.MobileApp.Model.Mappings.Artikel
{
    public static class MobileArtikelInBoxExtensions
    {
        public static ArtikelInBox Map(this MobileArtikelInBox source)
        {
            var result = new ArtikelInBox();
            result.AssignValuesFrom(MobileArtikelWithZustandDtoExtensions.Map(source));
            result.MengeAktuell = source.MengeAktuell;
            result.MengeInsgesammt = source.MengeInsgesammt;
            return result;
        }
    }
}
