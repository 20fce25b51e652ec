/*
 * Identifies an AutoStore bin by integer id, links its storage place and gives its mode.
 */
using CYLATRO.WMS.Mobile.Contracts.TransferObjects.WarenLagerPlatz;
using System.Runtime.Serialization;

namespace CYLATRO.WMS.Mobile.Contracts.TransferObjects.AutoStore
{
    public class MobileAutoStoreBinDto
    {
        [DataMember]
        public int BinId { get; set; }

        /// <summary>
        /// Starts as null; the ! only silences the nullable warning.
        /// </summary>
        [DataMember]
        public MobileWarenLagerPlatzDto WarenLagerPlatz { get; set; } = null!;

        [DataMember]
        public MobileAutoStoreBinMode Mode { get; set; }
    }
}
