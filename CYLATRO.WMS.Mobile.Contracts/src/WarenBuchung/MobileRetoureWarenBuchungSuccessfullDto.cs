/*
 * Extends the general booking success result with the return that the booking used.
 */
using CYLATRO.WMS.Mobile.Contracts.TransferObjects.Retoure;

namespace CYLATRO.WMS.Mobile.Contracts.TransferObjects.WarenBuchung;

public class MobileRetoureWarenBuchungSuccessfullDto : MobileWarenBuchungSuccessfullDto
{
	public MobileRetoureDto Retoure { get; set; }
}
