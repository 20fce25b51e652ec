/*
 * Maps a return booking to its transfer object. It wraps each of the four ids in the matching key
 * type and maps the article info.
 */
using CYLATRO.WMS.Mobile.Contracts.Keys;
using CYLATRO.WMS.Mobile.Contracts.TransferObjects.WarenBuchung;
using CYLATRO.WMS.MobileApp.Model.WarenBuchung;

namespace CYLATRO.WMS.MobileApp.Model.Mappings.WarenBuchung
{
    public static class WarenBuchungRetoureExtensions
    {
        public static MobileWarenBuchungRetoureDto Map(this WarenBuchungRetoure source)
        {
            return new MobileWarenBuchungRetoureDto
            {
                ArtikelInfo = source.ArtikelInfo?.Map(),
                ArtikelZustandKey = new ZustandKey(source.ArtikelZustandId),
                AuftragKey = new VerkaufAuftragKey(source.AuftragId),
                GrundKey = new RetoureGrundKey(source.GrundId),
                Kommentar = source.Kommentar,
                GrundKommentar = source.GrundKommentar,
                ZustandKommentar = source.ZustandKommentar,
                RetoureKey = new RetoureKey(source.RetoureId)
            };
        }
    }
}
