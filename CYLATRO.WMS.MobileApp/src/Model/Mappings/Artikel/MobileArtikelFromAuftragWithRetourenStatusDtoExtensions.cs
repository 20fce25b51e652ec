/*
 * Builds an ArtikelFromAuftragWithRetourenStatus from its DTO: the shared base mapping fills the
 * common article fields first, then the Retoure number, status, Grund, Zustand, both comments,
 * quantities and the Retoure and position ids are added. A null Grund or Zustand stays null and
 * missing keys become 0.
 */
using CYLATRO.WMS.Mobile.Contracts.TransferObjects.Artikel;
using CYLATRO.WMS.MobileApp.Model.Artikel;
using CYLATRO.WMS.MobileApp.Model.Mappings.Zustand;

namespace CYLATRO.WMS.MobileApp.Model.Mappings.Artikel
{
    public static class MobileArtikelFromAuftragWithRetourenStatusDtoExtensions
    {
        public static ArtikelFromAuftragWithRetourenStatus Map(this MobileArtikelFromAuftragWithRetourenStatusDto source)
        {
            var result = new ArtikelFromAuftragWithRetourenStatus();
            result.AssignValuesFrom(source.MapToArtikelWithLagerbestandInfo());
            result.StatusName = source.StatusName;
            // The enum cast copies the raw number, so both RetourenStatusTyp enums must keep the
            // same numeric values; a number with no member on the app side passes through
            // unchecked.
            result.RetourenPosStatus = (global::CYLATRO.WMS.MobileApp.Model.Retoure.RetourenStatusTyp)source.RetourenPosStatus;
            result.Grund = source.Grund?.Map();
            result.GrundKommentar = source.GrundKommentar;
            result.ZustandKommentar = source.ZustandKommentar;
            result.Zustand = source.Zustand?.Map();
            result.RetoureNr = source.RetoureNr;
            result.MengeAktuell = source.MengeAktuell;
            result.MengeAuftrag = source.MengeAuftrag;
            result.RetoureId = source.RetoureKey?.kRmRetoure ?? 0;
            result.RetourePosId = source.RetourePosKey?.kRmRetourePos ?? 0;
            return result;
        }
    }
}
