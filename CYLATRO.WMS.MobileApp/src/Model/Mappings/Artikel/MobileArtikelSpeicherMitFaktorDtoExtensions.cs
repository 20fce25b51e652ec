/*
 * Copies Nummer and Faktor and casts TypeId to ArtikelSpeicherType; the cast keeps the raw number,
 * so a value with no matching enum member passes through without error.
 */
using CYLATRO.WMS.Mobile.Contracts.TransferObjects.Artikel;
using CYLATRO.WMS.MobileApp.Model.Artikel;

namespace CYLATRO.WMS.MobileApp.Model.Mappings.Artikel
{
    public static class MobileArtikelSpeicherMitFaktorDtoExtensions
    {
        public static ArtikelSpeicherMitFaktor Map(this MobileArtikelSpeicherMitFaktorDto source)
        {
            return new ArtikelSpeicherMitFaktor
            {
                Nummer = source.Nummer,
                Faktor = source.Faktor,
                TypeId = (ArtikelSpeicherType)source.TypeId
            };
        }
    }
}
