/*
 * The result of a subset calculation: the stock factor for the given subset values.
 */
namespace CYLATRO.WMS.MobileApp.Model.Artikel
{
    public class ArtikelSubsetCalculationResponse
    {
        public decimal BestandsFaktor { get; set; }
    }
}
