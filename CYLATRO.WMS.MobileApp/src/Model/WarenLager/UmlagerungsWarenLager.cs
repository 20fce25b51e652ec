/*
 * Describes a warehouse or warehouse place offered for a transfer, with its type, keys,
 * description, short code and name.
 */
using CYLATRO.MobileApp.Shared.Core.Model;

namespace CYLATRO.WMS.MobileApp.Model.WarenLager
{
    public class UmlagerungsWarenLager : ObservableObject
    {
        #region Constants

        /// <summary>
        /// Values are explicit, so any int form of the type depends on them staying unchanged.
        /// </summary>
        public enum WarenLagerTyp : int
        {
            StandartLager = 0,
            WmsLager = 1,
            WarenLagerPlatz = 2,
	        FbaLager = 3,
        }

        #endregion

        public int WarenLagerKey { get; set; }

        public WarenLagerTyp LagerTyp { get; set; }

        public int WarenLagerPlatzKey { get; set; }

        public string Beschreibung { get; set; }

        public string Kuerzel { get; set; }

        public string Name { get; set; }

        public override bool Equals(object obj)
        {
            var lager = obj as UmlagerungsWarenLager;

            // Only the two keys decide equality; type, name, description and short code are
            // ignored.
            return lager != null && WarenLagerKey == lager.WarenLagerKey && WarenLagerPlatzKey == lager.WarenLagerPlatzKey;
        }

        public override int GetHashCode()
        {
            // Summing gives equal objects equal hashes. Unequal ones may collide, e.g. keys (3,7)
            // and (7,3) both give 10.
            return WarenLagerKey + WarenLagerPlatzKey;
        }
    }
}
