/*
 * Names a Nachschub target through three key-and-name pairs: a storage area, a storage slot and a
 * workbench. Each key sits next to its name, and AssignValuesFromObject copies all six from
 * another instance.
 */
using CYLATRO.WMS.Mobile.Contracts.Keys;
using System.Runtime.Serialization;

namespace CYLATRO.WMS.Mobile.Contracts.TransferObjects.Picklisten.Nachschub
{
    public class MobileNachschubZielbereichDto
    {
        [DataMember]
        public WarenLagerBereichKey ZielLagerBereichKey { get; set; }

        [DataMember]
        public string ZielLagerBereichName { get; set; }

        [DataMember]
        public WarenLagerPlatzKey ZielLagerPlatzKey { get; set; }

        [DataMember]
        public string ZielLagerPlatzName { get; set; }

        [DataMember]
        public WorkbenchKey ZielArbeitsPlatzKey { get; set; }

        [DataMember]
        public string ZielArbeitsPlatzName { get; set; }

        /// <summary>
        /// Overwrites all six fields from other, keys and names alike, so a target set here leaves
        /// nothing from the previous one. A null other throws on the first read.
        /// </summary>
        public virtual void AssignValuesFromObject(MobileNachschubZielbereichDto other)
        {
            this.ZielLagerBereichKey = other.ZielLagerBereichKey;
            this.ZielLagerBereichName = other.ZielLagerBereichName;
            this.ZielLagerPlatzKey = other.ZielLagerPlatzKey;
            this.ZielLagerPlatzName = other.ZielLagerPlatzName;
            this.ZielArbeitsPlatzKey = other.ZielArbeitsPlatzKey;
            this.ZielArbeitsPlatzName = other.ZielArbeitsPlatzName;
        }
    }
}
