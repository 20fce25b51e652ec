/*
 * Builds an ArtikelWarehoused on the shared MapToArtikelWithLagerbestandInfo result and adds
 * MengeAktuell, the LagerPlatz name and key (0 when absent), MengeGesammt, Stueckzahl and
 * EingelagertesWarenLagerName.
 */
using CYLATRO.WMS.Mobile.Contracts.TransferObjects.Artikel;
using CYLATRO.WMS.MobileApp.Model.Artikel;
using CYLATRO.WMS.MobileApp.Model.Mappings.Zustand;

namespace CYLATRO.WMS.MobileApp.Model.Mappings.Artikel
{
    public static class MobileArtikelWarehousedDtoExtensions
    {
        public static ArtikelWarehoused Map(this MobileArtikelWarehousedDto source)
        {
            var result = new ArtikelWarehoused();
            // Assigned first, so the fields set below are the values left on the result.
            result.AssignValuesFrom(source.MapToArtikelWithLagerbestandInfo());
            result.MengeAktuell = source.MengeAktuell;
            result.LagerPlatzName = source.LagerPlatzName;
            result.LagerPlatzKey = source.LagerPlatzKey?.kWarenLagerPlatz ?? 0;
            result.MengeGesammt = source.MengeGesammt;
            result.Stueckzahl = source.Stueckzahl;
            result.EingelagertesWarenLagerName = source.EingelagertesWarenLagerName;
            return result;
        }
    }
}
