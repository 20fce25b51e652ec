/*
 * Base storage place with name, status and type; a place without a positive key but with a name is
 * compared and hashed by its name.
 */
namespace CYLATRO.WMS.MobileApp.Model.WarenLagerPlatz
{
    public class WarenLagerPlatz : KeyObject
    {
        public string Name { get; set; }
        public LagerPlatzStatus Status { get; set; }
        public LagerPlatzTyp Typ { get; set; }

        public virtual void AssignValuesFrom(WarenLagerPlatz other)
        {
            Key = other.Key;
            Name = other.Name;
            Status = other.Status;
            Typ = other.Typ;
        }

        /// <summary>
        /// Example: Key 0 with Name "A-01" is described by name; Key 5 is not, whatever its name.
        /// </summary>
        public bool IsDescribedByName()
        {
            return Key <= 0 && !string.IsNullOrEmpty(Name);
        }

        /// <summary>
        /// When this place is described by name, another WarenLagerPlatz equals it only if it is
        /// also described by name with the same text; objects that are not places go to the base
        /// comparison.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (IsDescribedByName())
            {
                if (obj is WarenLagerPlatz warenLagerPlatz)
                {
                    return warenLagerPlatz.IsDescribedByName() && Name.Equals(warenLagerPlatz.Name);
                }
            }

            return base.Equals(obj);
        }

        /// <summary>
        /// Matches Equals: places described by name hash by name, all others use the base hash.
        /// </summary>
        public override int GetHashCode()
        {
            if (IsDescribedByName())
            {
                return Name.GetHashCode();
            }
            else
            {
                return base.GetHashCode();
            }
        }
    }
}
