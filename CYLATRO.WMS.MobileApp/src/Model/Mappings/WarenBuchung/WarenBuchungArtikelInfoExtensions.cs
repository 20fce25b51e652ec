/*
 * Builds the booking transfer object for an article from the app's booking info. It wraps the
 * plain article id in an ArtikelKey and maps each subset value.
 */
using System.Linq;
using CYLATRO.WMS.Mobile.Contracts.Keys;
using CYLATRO.WMS.Mobile.Contracts.TransferObjects.WarenBuchung;
using CYLATRO.WMS.MobileApp.Model.Mappings.Artikel;
using CYLATRO.WMS.MobileApp.Model.WarenBuchung;

namespace CYLATRO.WMS.MobileApp.Model.Mappings.WarenBuchung
{
    public static class WarenBuchungArtikelInfoExtensions
    {
        public static MobileWarenBuchungArtikelInfoWithArtikelKeyDto Map(
            this WarenBuchungArtikelInfoWithArtikelKey source)
        {
            return new MobileWarenBuchungArtikelInfoWithArtikelKeyDto
            {
                ArtikelKey = new ArtikelKey(source.Key),
                Charge = source.Charge,
                Mhd = source.Mhd,
                Stueckzahl = source.Stueckzahl,
                Menge = source.Stueckzahl,
                SubsetNumber = source.SubsetNumber,
                SubsetValues = source.SubsetValues?.Select(item => item.Map()).ToList()
            };
        }
    }
}
