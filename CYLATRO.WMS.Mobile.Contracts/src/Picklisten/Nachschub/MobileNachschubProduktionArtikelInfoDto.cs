/*
 * Adds the pick-list position key to the booking article info with serial numbers, tying that info
 * to one position.
 */
using CYLATRO.WMS.Mobile.Contracts.Keys;
using CYLATRO.WMS.Mobile.Contracts.TransferObjects.WarenBuchung;
using System.Runtime.Serialization;

namespace CYLATRO.WMS.Mobile.Contracts.TransferObjects.Picklisten.Nachschub
{
    public class MobileNachschubProduktionArtikelInfoDto : MobileWarenBuchungArtikelInfoWithSeriennummerDto
    {
        [DataMember]
        public PicklistePosKey PositionKey { get; set; }
    }
}
