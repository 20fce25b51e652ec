/*
 * Extends the batch booking result with the supplier order key and number of a free goods receipt.
 */
using System.Runtime.Serialization;

using CYLATRO.WMS.Mobile.Contracts.Keys;
using CYLATRO.WMS.Mobile.Contracts.TransferObjects.WarenBuchung;

namespace CYLATRO.WMS.Mobile.Contracts.TransferObjects.Result;

public class MobileFreierWareneingangResultDto : MobileSammelBuchungResultDto
{
    [DataMember]
    public LieferantenBestellungKey LieferantenBestellungKey { get; set; }

    [DataMember]
    public string LieferantenBestellungNr { get; set; }

    /// <summary>
    /// Copies the inherited fields through the base chain first, then the two supplier order
    /// fields, but only when the source is itself a free goods receipt result; from any other
    /// source these two fields keep their current values.
    /// </summary>
    public override void AssignValuesFromObject(MobileWarenBuchungSuccessfullDto warenBuchung)
    {
        base.AssignValuesFromObject(warenBuchung);

        if (warenBuchung is MobileFreierWareneingangResultDto withFreierWareneingang)
        {
            LieferantenBestellungKey = withFreierWareneingang.LieferantenBestellungKey;
            LieferantenBestellungNr = withFreierWareneingang.LieferantenBestellungNr;
        }
    }
}
