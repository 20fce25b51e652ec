/*
 * Base result of a goods booking: article key, name and number, the storage place key and name,
 * current quantity, piece count and whether a permanent inventory is possible. Subclasses extend
 * AssignValuesFromObject, each calling this version first and then copying its own fields when the
 * source has its type.
 */
using System.Runtime.Serialization;

using CYLATRO.WMS.Mobile.Contracts.Keys;

namespace CYLATRO.WMS.Mobile.Contracts.TransferObjects.WarenBuchung;

public class MobileWarenBuchungSuccessfullDto
{
    [DataMember]
    public ArtikelKey ArtikelKey { get; set; }

    [DataMember]
    public string ArtikelName { get; set; }

    [DataMember]
    public string ArtikelNummer { get; set; }

    [DataMember]
    public WarenLagerPlatzKey WarenLagerPlatzKey { get; set; }

    [DataMember]
    public string WarenLagerPlatzName { get; set; }

    [DataMember]
    public decimal MengeAktuell { get; set; }

    [DataMember]
    public decimal Stueckzahl { get; set; }

    [DataMember]
    public bool PermanentInventurPossible { get; set; }

    /// <summary>
    /// Copies all eight properties declared here by plain assignment; a null argument throws at the
    /// first property read.
    /// </summary>
    public virtual void AssignValuesFromObject(MobileWarenBuchungSuccessfullDto warenBuchung)
    {
        ArtikelKey = warenBuchung.ArtikelKey;
        ArtikelName = warenBuchung.ArtikelName;
        ArtikelNummer = warenBuchung.ArtikelNummer;
        WarenLagerPlatzKey = warenBuchung.WarenLagerPlatzKey;
        WarenLagerPlatzName = warenBuchung.WarenLagerPlatzName;
        MengeAktuell = warenBuchung.MengeAktuell;
        Stueckzahl = warenBuchung.Stueckzahl;
        PermanentInventurPossible = warenBuchung.PermanentInventurPossible;
    }
}
