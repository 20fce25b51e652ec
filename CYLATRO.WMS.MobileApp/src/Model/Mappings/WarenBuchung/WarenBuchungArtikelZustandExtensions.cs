/*
 * Maps an article-condition booking to its transfer object and wraps the return-position id in a
 * RetourePosKey.
 */
using CYLATRO.WMS.Mobile.Contracts.Keys;
using CYLATRO.WMS.Mobile.Contracts.TransferObjects.WarenBuchung;
using CYLATRO.WMS.MobileApp.Model.WarenBuchung;

namespace CYLATRO.WMS.MobileApp.Model.Mappings.WarenBuchung
{
    public static class WarenBuchungArtikelZustandExtensions
    {
        public static MobileWarenBuchungArtikelZustandDto Map(
            this WarenBuchungArtikelZustand source)
        {
            return new MobileWarenBuchungArtikelZustandDto
            {
                ChangeRetourePos = source.ChangeRetourePos,
                RetourePos = new RetourePosKey(source.RetourePos),
                ArtikelInfo = source.ArtikelInfo?.Map(),
                Kommentar = source.Kommentar
            };
        }
    }
}
