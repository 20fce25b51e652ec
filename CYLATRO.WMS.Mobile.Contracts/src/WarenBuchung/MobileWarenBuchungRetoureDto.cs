/*
 * Request to book a returned article: article info with serial numbers, comment, reason and
 * condition keys, the return and order keys, and separate comments for reason and condition.
 */
using System.Runtime.Serialization;

using CYLATRO.WMS.Mobile.Contracts.Keys;

namespace CYLATRO.WMS.Mobile.Contracts.TransferObjects.WarenBuchung;

public class MobileWarenBuchungRetoureDto
{
    [DataMember]
    public MobileWarenBuchungArtikelInfoWithSeriennummerDto ArtikelInfo { get; set; }

    [DataMember]
    public string Kommentar { get; set; }

    [DataMember]
    public RetoureGrundKey GrundKey { get; set; }

    [DataMember]
    public ZustandKey ArtikelZustandKey { get; set; }

    [DataMember]
    public RetoureKey RetoureKey { get; set; }

    [DataMember]
    public VerkaufAuftragKey AuftragKey { get; set; }

    [DataMember]
    public string GrundKommentar { get; set; }

    [DataMember]
    public string ZustandKommentar { get; set; }
}
