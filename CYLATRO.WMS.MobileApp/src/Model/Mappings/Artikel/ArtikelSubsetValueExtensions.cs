/*
 * Converts app-side subset values into contract DTOs, the reverse of
 * MobileArtikelSubsetValueDtoExtensions: the plain numeric dimension and measurement-unit ids are
 * wrapped in key objects.
 */
using CYLATRO.WMS.Mobile.Contracts.Keys;
using CYLATRO.WMS.Mobile.Contracts.TransferObjects.Artikel;
using CYLATRO.WMS.MobileApp.Model.Artikel;
using System.Collections.Generic;
using System.Linq;

namespace CYLATRO.WMS.MobileApp.Model.Mappings.Artikel
{
    public static class ArtikelSubsetValueExtensions
    {
        public static MobileArtikelSubsetValueDto Map(this ArtikelSubsetValue source)
        {
            return new MobileArtikelSubsetValueDto
            {
                DimensionKey = new DimensionKey(source.DimensionKey),
                Value = source.Value,
                MeasurementUnitKey = new MassEinheitKey(source.MeasurementUnitKey)
            };
        }

        public static List<MobileArtikelSubsetValueDto> Map(this List<ArtikelSubsetValue> source)
        {
            // A null list yields null, not an empty list, and a null element throws as soon as its
            // fields are read.
            if (source == null) return null;
            return source.Select(Map).ToList();
        }
    }
}
