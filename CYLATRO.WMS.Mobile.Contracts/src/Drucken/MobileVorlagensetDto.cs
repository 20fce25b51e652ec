/*
 * Identifies a Vorlagenset by integer key and name, and gives its kind as a MobileVorlagensetTyp
 * value.
 */
using System.Runtime.Serialization;

namespace CYLATRO.WMS.Mobile.Contracts.TransferObjects.Drucken
{
    public class MobileVorlagensetDto
    {
        [DataMember]
        public int VorlagenSetKey { get; set; }

        [DataMember]
        public string Name { get; set; }

        [DataMember]
        public MobileVorlagensetTyp VorlagensetTyp { get; set; }
    }
}
