/*
 * Builds an ArtikelAufNachschubliste by applying the storage-place item mapping to the same
 * source, then adding the list's quantities and storage place; a missing WarenLagerPlatzKey gives
 * 0.
 */
using CYLATRO.WMS.Mobile.Contracts.TransferObjects.Artikel;
using CYLATRO.WMS.MobileApp.Model.Artikel;

namespace CYLATRO.WMS.MobileApp.Model.Mappings.Artikel
{
    public static class MobileArtikelAufNachschublisteExtensions
    {
        public static ArtikelAufNachschubliste Map(this MobileArtikelAufNachschubliste source)
        {
            var result = new ArtikelAufNachschubliste();
            // Runs before the assignments below, so their values win over any same-named value
            // that the base mapping carried.
            result.AssignValuesFrom(MobileArtikelAufWarenLagerPlatzItemExtensions.Map(source));
            result.MengeAufLagerplatz = source.MengeAufLagerplatz;
            result.Menge = source.Menge;
            result.WarenlagerPlatzName = source.WarenlagerPlatzName;
            result.WarenLagerPlatzKey = source.WarenLagerPlatzKey?.kWarenLagerPlatz ?? 0;
            return result;
        }
    }
}
