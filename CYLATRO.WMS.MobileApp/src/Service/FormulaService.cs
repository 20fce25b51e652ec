using System;
using System.Collections.Generic;
using System.Linq;
using CYLATRO.MobileApp.Shared.Core.Data.Exceptions;
using CYLATRO.WMS.MobileApp.Model.Artikel;

namespace CYLATRO.WMS.MobileApp.Service
{
    /// <summary>
    /// Evaluates stock formulas with mXparser. Ground measures are exposed as "grund"+Name, and
    /// entered dimensions are exposed under the bare Name.
    /// </summary>
    public class FormulaService : IFormulaService
    {
        private const string GroundPrefix = "grund";

        /// <summary>
        /// Berechnet einen Wert, der von einer Formel mit Parametern und mehreren Günden gebildet wird
        /// </summary>
        private decimal Calculate(string formula, List<ArtikelSubsetMeasurementUnit> measurementUnits, int measurementUnitKey, List<ArtikelSubsetGroundValue> groundValues, List<ArtikelSubsetValue> inputValues)
        {
            org.mariuszgromada.math.mxparser.Expression expression = new(formula);

            // Grundmaße werden zur Formel uminterpretiert
            foreach (ArtikelSubsetGroundValue ground in groundValues)
            {
                // Example: a ground named "L" with value 2 becomes the argument grundL = 2.
                string groundName = GroundPrefix + ground.Name;
                double groundValue = Convert.ToDouble(ground.GroundValue);
                org.mariuszgromada.math.mxparser.Argument groundArgument = new org.mariuszgromada.math.mxparser.Argument(groundName, groundValue);
                expression.addDefinitions(new[] {groundArgument});
            }

            // Grundeinheit
            ArtikelSubsetMeasurementUnit groundUnit = measurementUnits.First(m => m.Key == measurementUnitKey);

            // die eingegebenen Dimensionen werden zur Formel uminterpretiert
            foreach (ArtikelSubsetValue variable in inputValues)
            {
                // Each input must have a ground value with the same DimensionKey, or First throws.
                // The input is then bound to that ground's Name.
                string groundName = groundValues.First(v => v.DimensionKey == variable.DimensionKey).Name;
                // Maßeinheit in der der Eingabewert war
                ArtikelSubsetMeasurementUnit unit = measurementUnits.First(m => m.Key == variable.MeasurementUnitKey);
                // eingabewert
                decimal value = ConvertValue(variable.Value, unit, groundUnit);
                // Formel
                org.mariuszgromada.math.mxparser.Argument v = new org.mariuszgromada.math.mxparser.Argument(groundName, Convert.ToDouble(value));
                expression.addDefinitions(new[] {v});
            }

            // Syntax is checked only after all arguments are defined, because otherwise names such
            // as "grundL" would be reported as unknown.
            expression.checkSyntax();

            if (!expression.getSyntaxStatus())
            {
                // Syntax errors are surfaced as DataProviderException, carrying the parser's
                // message.
                throw new DataProviderException(expression.getErrorMessage());
            }

            // Convert.ToDecimal throws on NaN or infinity, for example when the formula divides by
            // zero.
            decimal result = Convert.ToDecimal(expression.calculate());

            return result;
        }

        /// <summary>
        /// Berechnet einen Wert, der von einer Formel mit Parametern und mehreren Günden gebildet wird
        /// </summary>
        public decimal Calculate(ArtikelSubsetPositionDefinition definition, List<ArtikelSubsetValue> inputValues)
        {
            return Calculate(definition.StockFormula, definition.MeasurementUnits, definition.MeasurementUnitKey,
                definition.GroundValues,
                inputValues);
        }

        /// <summary>
        /// Berechnet einen Wert, der von einer Formel mit Parametern und mehreren Günden gebildet wird
        /// </summary>
        public decimal Calculate(ArtikelSubsetStock bestand, List<ArtikelSubsetValue> inputValues)
        {
            return Calculate(bestand.StockFormula, bestand.MeasurementUnits, bestand.MeasurementUnitKey,
                bestand.StockValues.Select(vm => new ArtikelSubsetGroundValue()
                    {DimensionKey = vm.DimensionKey, Name = vm.Name, GroundValue = vm.GroundValue}).ToList(),
                inputValues);
        }

        /// <summary>
        /// Konvertiert die Werte aus den eingegebenen Maßeinheiten in die Grundeinheit
        /// </summary>
        public List<ArtikelSubsetValue> ConvertValues(ArtikelSubsetPositionDefinition definition,
            List<ArtikelSubsetValue> inputValues)
        {
            ArtikelSubsetMeasurementUnit groundUnit =
                definition.MeasurementUnits.First(m => m.Key == definition.MeasurementUnitKey);
            // Every value in the result carries the ground unit key. DimensionKey is preserved.
            return inputValues.Select(v =>
                {
                    ArtikelSubsetMeasurementUnit unit =
                        definition.MeasurementUnits.First(m => m.Key == v.MeasurementUnitKey);
                    return new ArtikelSubsetValue()
                    {
                        DimensionKey = v.DimensionKey,
                        MeasurementUnitKey = groundUnit.Key,
                        Value = ConvertValue(v.Value, unit, groundUnit)
                    };
                })
                .ToList();
        }

        /// <summary>
        /// Konvertiert den Wert von einer Maßeinheit in die andere
        /// </summary>
        public decimal ConvertValue(decimal value, ArtikelSubsetMeasurementUnit fromUnit,
            ArtikelSubsetMeasurementUnit toUnit)
        {
            if (fromUnit.Key == toUnit.Key)
                return value;
            // Factors are relative to a common base. Example: with from.Factor 1000 and to.Factor
            // 1, the value 2.5 becomes 2500. A zero toUnit.Factor throws DivideByZeroException.
            return fromUnit.Factor / toUnit.Factor * value;
        }
    }
}
