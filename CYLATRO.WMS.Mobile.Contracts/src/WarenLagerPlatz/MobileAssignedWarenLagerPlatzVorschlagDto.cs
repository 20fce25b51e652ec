/*
 * Extends place stock with batch and MHD data by article counts, reserved counts and a
 * default-place flag.
 */
using System.Runtime.Serialization;

namespace CYLATRO.WMS.Mobile.Contracts.TransferObjects.WarenLagerPlatz;

/// <summary>
/// AssignValuesFromObject, inherited, does not copy AnzahlArtikel, AnzahlArtikelReserviert or
/// IsVorgabe.
/// </summary>
public class MobileAssignedWarenLagerPlatzVorschlagDto : MobileWarenLagerPlatzArtikelWithMhdChargeDto
{
	[DataMember]
	public decimal AnzahlArtikel { get; set; }

	[DataMember]
	public decimal AnzahlArtikelReserviert { get; set; }

	[DataMember]
	public bool IsVorgabe { get; set; }
}
