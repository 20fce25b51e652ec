/*
 * Turns the server's article info into the app's WarenBuchungArtikelInfoWithArtikelKey model,
 * copying SubsetNumber, Charge, Mhd and Stueckzahl.
 */
using CYLATRO.WMS.Mobile.Contracts.TransferObjects.WarenBuchung;
using Target = CYLATRO.WMS.MobileApp.Model.WarenBuchung.WarenBuchungArtikelInfoWithArtikelKey;

namespace CYLATRO.WMS.MobileApp.Model.Mappings.WarenBuchung
{
    public static class MobileWarenBuchungArtikelInfoWithArtikelKeyDtoExtensions
    {
        public static Target Map(this MobileWarenBuchungArtikelInfoWithArtikelKeyDto source)
        {
            return new Target
            {
                SubsetNumber = source.SubsetNumber,
                Charge = source.Charge,
                Mhd = source.Mhd,
                Stueckzahl = source.Stueckzahl,
                Key = source.ArtikelKey?.kArtikel ?? 0
            };
        }
    }
}
