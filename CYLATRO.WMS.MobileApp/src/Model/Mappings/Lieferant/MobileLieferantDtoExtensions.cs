/*
 * Maps a MobileLieferantDto into the app's Lieferant model. Firma, Land, LieferantNr, Ort and Plz
 * are copied as they are, and Key is LieferantKey's kLieferant, or 0 when that key is null.
 */
using CYLATRO.WMS.MobileApp.Model.Lieferant;
using CYLATRO.WMS.Mobile.Contracts.TransferObjects.Lieferant;

namespace CYLATRO.WMS.MobileApp.Model.Mappings.Lieferant
{
    public static class MobileLieferantDtoExtensions
    {
        public static Model.Lieferant.Lieferant Map(this MobileLieferantDto source)
        {           
            return new Model.Lieferant.Lieferant
            {
                Firma = source.Firma,
                Land = source.Land,
                LieferantNr = source.LieferantNr,
                Ort = source.Ort,
                Plz = source.Plz,
                Key = source.LieferantKey?.kLieferant ?? 0
            };
        }
    }
}
