/*
 * The subset values that are sent to a calculation; ArtikelSubsetCalculationResponse carries the
 * result.
 */
using System.Collections.Generic;

namespace CYLATRO.WMS.MobileApp.Model.Artikel
{
    public class ArtikelSubsetCalculationRequest
    {
        public List<ArtikelSubsetValue> Values { get; set; }
    }
}
