/*
 * Maps a MobileArtikelWithZustandDto by reusing the plain article mapping, then adds the mapped
 * condition, or null when there is none.
 */
using CYLATRO.WMS.MobileApp.Model.Artikel;
using CYLATRO.WMS.MobileApp.Model.Mappings.Zustand;
using CYLATRO.WMS.Mobile.Contracts.TransferObjects.Artikel;

namespace CYLATRO.WMS.MobileApp.Model.Mappings.Artikel;

public static class MobileArtikelWithZustandDtoExtensions
{
    public static ArtikelWithZustand Map(this MobileArtikelWithZustandDto source)
    {
        var mappedData = new ArtikelWithZustand();
        // Calling through the class name picks the plain article mapper explicitly rather than
        // leaving the choice to extension-method resolution.
        mappedData.AssignValuesFrom(MobileArtikelDtoExtensions.Map(source));
        mappedData.ArtikelZustand = source.Zustand?.Map();
        return mappedData;
    }
}
