/*
 * Converts contract subset value DTOs back into app models, the reverse of
 * ArtikelSubsetValueExtensions: the key objects reduce to kDimension and kMassEinheit, or 0 when
 * missing.
 */
using System.Collections.Generic;
using System.Linq;
using CYLATRO.WMS.Mobile.Contracts.Keys;
using CYLATRO.WMS.Mobile.Contracts.TransferObjects.Artikel;
using CYLATRO.WMS.MobileApp.Model.Artikel;

namespace CYLATRO.WMS.MobileApp.Model.Mappings.Artikel
{
    public static class MobileArtikelSubsetValueDtoExtensions
    {
        public static ArtikelSubsetValue Map(this MobileArtikelSubsetValueDto source)
        {
            return new ArtikelSubsetValue
            {
                DimensionKey = source.DimensionKey?.kDimension ?? 0,
                Value = source.Value,
                MeasurementUnitKey = source.MeasurementUnitKey?.kMassEinheit ?? 0
            };
        }

        public static List<ArtikelSubsetValue> Map(this List<MobileArtikelSubsetValueDto> source)
        {
            // A null list yields null and an empty list yields an empty list; Select(Map) binds to
            // the single-DTO overload above.
            if (source == null) return null;
            return source.Select(Map).ToList();
        }
    }
}
