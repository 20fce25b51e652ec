/*
 * Maps a storage DTO with Mhd and charge flags to ArtikelSpeicherMitMhdCharge, copying Nummer, the
 * three article flags and Faktor unchanged.
 */
using CYLATRO.WMS.Mobile.Contracts.TransferObjects.Artikel;
using CYLATRO.WMS.MobileApp.Model.Artikel;

namespace CYLATRO.WMS.MobileApp.Model.Mappings.Artikel
{
    public static class MobileArtikelSpeicherMitMhdChargeDtoExtensions
    {
        public static ArtikelSpeicherMitMhdCharge Map(this MobileArtikelSpeicherMitMhdChargeDto source)
        {
            return new ArtikelSpeicherMitMhdCharge
            {
                Key = source.ArtikelKey.kArtikel,
                Nummer = source.Nummer,
                IsChargeArtikel = source.IsChargeArtikel,
                IsMhdArtikel = source.IsMhdArtikel,
                IsTeilmengenArtikel = source.IsTeilmengenArtikel,
                Faktor = source.Faktor
            };
        }
    }
}
