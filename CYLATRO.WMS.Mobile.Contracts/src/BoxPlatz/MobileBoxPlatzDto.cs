/*
 * Holds a box slot's key, its display id and an empty flag, the base that the other box-slot types
 * derive from.
 */
using System.Runtime.Serialization;
using CYLATRO.WMS.Mobile.Contracts.Keys;

namespace CYLATRO.WMS.Mobile.Contracts.TransferObjects.BoxPlatz
{
    public class MobileBoxPlatzDto
    {
        [DataMember]
        public BoxPlatzKey BoxPlatzKey { get; set; }

        [DataMember]
        public string BoxPlatzId { get; set; }

        [DataMember]
        public bool IsEmpty { get; set; }

        /// <summary>
        /// Copies only these three fields. Derived box types such as the search result don't
        /// override it, so their extra fields are not copied. A null argument throws on the first
        /// read.
        /// </summary>
        public virtual void AssignValuesFromObject(MobileBoxPlatzDto mobileBoxPlatzDto)
        {
            this.BoxPlatzKey = mobileBoxPlatzDto.BoxPlatzKey;
            this.BoxPlatzId = mobileBoxPlatzDto.BoxPlatzId;
            this.IsEmpty = mobileBoxPlatzDto.IsEmpty;
        }
    }
}
