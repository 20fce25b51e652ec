/*
 * Builds a BuchenArtikel from its transfer object in a single object initializer.
 */
using CYLATRO.WMS.MobileApp.Model.Artikel;
using CYLATRO.WMS.Mobile.Contracts.TransferObjects.Artikel;

namespace CYLATRO.WMS.MobileApp.Model.Mappings.Artikel;

public static class MobileBuchenArtikelDtoExtensions
{
    public static BuchenArtikel Map(this MobileBuchenArtikelDto source)
    {
        // Missing keys fall back to 0: a null WarenLagerPlatzKey gives 0, while a present one
        // supplies its kWarenLagerPlatz; ArtikelKey works the same way for Key.
        return new BuchenArtikel()
        {
            WarenLagerPlatzKey = source.WarenLagerPlatzKey?.kWarenLagerPlatz ?? 0,
            WarenLagerPlatzName = source.WarenLagerPlatzName,
            Menge = source.Menge,
            Key = source.ArtikelKey?.kArtikel ?? 0,
            Name = source.ArtikelName
        };
    }
}
