/*
 * Adds a place name and a storage area to VorgabePlatzKey, and extends equality and hashing to
 * cover both. Two Vorgabe objects count as equal only when the base fields, the name and the area
 * all match.
 */
using CYLATRO.WMS.MobileApp.Model.WarenLagerBereich;

namespace CYLATRO.WMS.MobileApp.Model.Vorgabe
{
    public class Vorgabe : VorgabePlatzKey
    {
        public string LagerPlatzName { get; set; }

        public WarenLagerBereich.WarenLagerBereich LagerBereich { get; set; }

        public override bool Equals(object obj)
        {
            if (!base.Equals(obj))
            {
                return false;
            }

            return obj is Vorgabe vorgabe && Equals(vorgabe);
        }

        /// <summary>
        /// Runs base.Equals again, then compares the name by string value and the area through its
        /// own Equals.
        /// </summary>
        protected bool Equals(Vorgabe other)
        {
            return base.Equals(other) && string.Equals(LagerPlatzName, other.LagerPlatzName) && Equals(LagerBereich, other.LagerBereich);
        }

        public override int GetHashCode()
        {
            unchecked
            {
                var hashCode = base.GetHashCode();
                // Multiplying by 397 before each XOR makes field order matter. Null fields add 0,
                // and unchecked lets overflow wrap instead of throwing.
                hashCode = (hashCode * 397) ^ (LagerPlatzName != null ? LagerPlatzName.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ (LagerBereich != null ? LagerBereich.GetHashCode() : 0);
                return hashCode;
            }
        }
    }
}
