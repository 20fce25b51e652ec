/*
 * Lists the kinds of article identifier, with fixed numeric values from 0 to 10.
 */
namespace CYLATRO.WMS.MobileApp.Model.Artikel
{
    public enum ArtikelSpeicherType
    {
        Artikelnummer = 0,
        EAN = 1,
        HAN = 2,
        UPC = 3,
        ISBN = 4,
        Name = 5,
        Gebinde = 6,
        ASIN = 7,
        LiefArtNr = 8,
        GebindeUPC = 9,
        Fnsku = 10
    }
}
