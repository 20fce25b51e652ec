/*
 * Request for booking several articles at once: the list of article infos with serial numbers, a
 * shared comment and optional AutoStore booking data.
 */
using System.Runtime.Serialization;

using CYLATRO.WMS.Mobile.Contracts.TransferObjects.AutoStore;

namespace CYLATRO.WMS.Mobile.Contracts.TransferObjects.WarenBuchung;

public class MobileSammelWarenBuchungDto
{
    [DataMember]
    public List<MobileWarenBuchungArtikelInfoWithSeriennummerDto> Artikel { get; set; }

    [DataMember]
    public string Kommentar { get; set; }

    [DataMember]
    public MobileAutoStoreWarenBuchungDto AutoStoreWarenBuchung { get; set; }
}
