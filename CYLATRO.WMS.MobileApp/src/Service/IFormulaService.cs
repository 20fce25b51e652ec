/*
 * Computes decimal quantities from subset input values, using either a position definition or a
 * stock entry. It also converts the input values against a definition, and converts a single value
 * from one measurement unit to another.
 */
using CYLATRO.WMS.MobileApp.Model.Artikel;
using System.Collections.Generic;

namespace CYLATRO.WMS.MobileApp.Service;

public interface IFormulaService
{
    decimal Calculate(ArtikelSubsetPositionDefinition definition, List<ArtikelSubsetValue> inputValues);
    decimal Calculate(ArtikelSubsetStock bestand, List<ArtikelSubsetValue> inputValues);
    List<ArtikelSubsetValue> ConvertValues(ArtikelSubsetPositionDefinition definition, List<ArtikelSubsetValue> inputValues);
    decimal ConvertValue(decimal value, ArtikelSubsetMeasurementUnit fromUnit, ArtikelSubsetMeasurementUnit toUnit);
}
