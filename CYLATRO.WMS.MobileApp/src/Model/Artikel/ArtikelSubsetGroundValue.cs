/*
 * One dimension of a subset definition, adding a name, display name, ground value, optional lower
 * and upper bounds and a flag for whether it can be extended.
 */
namespace CYLATRO.WMS.MobileApp.Model.Artikel
{
    public class ArtikelSubsetGroundValue : SubsetGroundValue
    {
        public string Name { get; set; }

        public string DisplayName { get; set; }

        public decimal GroundValue { get; set; }

        public decimal? MinValue { get; set; }

        public decimal? MaxValue { get; set; }

        public bool CanBeExtend{ get; set; }
    }
}
