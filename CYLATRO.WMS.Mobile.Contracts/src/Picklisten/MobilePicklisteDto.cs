/*
 * Summarises one pick list for a list view: key, number, name, template and list type codes, order
 * count, planned and picked article totals, a timestamp, comment, priority, colour and the user
 * currently assigned.
 */
using System.Runtime.Serialization;

using CYLATRO.WMS.Mobile.Contracts.Keys;
using CYLATRO.WMS.Mobile.Contracts.TransferObjects.Benutzer;

namespace CYLATRO.WMS.Mobile.Contracts.TransferObjects.Picklisten;

public class MobilePicklisteDto
{
    [DataMember]
    public PicklisteKey PicklisteKey { get; set; }

    [DataMember]
    public string PicklisteNr { get; set; }

    [DataMember]
    public string Name { get; set; }

    /// <summary>
    /// Both type fields are plain ints; their values are interpreted by code outside this type.
    /// </summary>
    [DataMember]
    public int PicklistenVorlagenTyp { get; set; }

    [DataMember]
    public int PicklistenTyp { get; set; }

    [DataMember]
    public int AnzahlAuftrage { get; set; }

    [DataMember]
    public decimal ArtikelMenge { get; set; }

    [DataMember]
    public decimal ArtikelMengeGepickt { get; set; }

    /// <summary>
    /// Non-nullable, so an unset timestamp arrives as DateTime.MinValue.
    /// </summary>
    [DataMember]
    public DateTime Zeitstempel { get; set; }

    [DataMember]
    public string Kommentar { get; set; }

    [DataMember]
    public int Prio { get; set; }

    [DataMember]
    public string Color { get; set; }

    /// <summary>
    /// Holds a full MobileBenutzerDto rather than just a key, so the client can show the assigned
    /// user directly.
    /// </summary>
    [DataMember]
    public MobileBenutzerDto ActiveUser { get; set; }
}
