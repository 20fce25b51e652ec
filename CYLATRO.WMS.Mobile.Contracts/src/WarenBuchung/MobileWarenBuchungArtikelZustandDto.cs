/*
 * Extends the single booking request with a flag and a key for the return position it refers to.
 */
using CYLATRO.WMS.Mobile.Contracts.Keys;

namespace CYLATRO.WMS.Mobile.Contracts.TransferObjects.WarenBuchung;

public class MobileWarenBuchungArtikelZustandDto : MobileSingleWarenBuchungDto
{
    public bool ChangeRetourePos { get; set; }

    public RetourePosKey RetourePos { get; set; }
}
