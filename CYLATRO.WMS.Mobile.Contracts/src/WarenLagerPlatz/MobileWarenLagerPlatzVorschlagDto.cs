/*
 * Adds total and reserved counts, a default flag and a flag for where the article was stored to
 * the base place data.
 */
using System.Runtime.Serialization;

namespace CYLATRO.WMS.Mobile.Contracts.TransferObjects.WarenLagerPlatz;

/// <summary>
/// The inherited AssignValuesFromObject does not copy any of the four properties below.
/// </summary>
public class MobileWarenLagerPlatzVorschlagDto : MobileWarenLagerPlatzDto
{
	[DataMember]
	public decimal AnzahlGesammt { get; set; }

	[DataMember]
	public decimal AnzahlGesammtReserviert { get; set; }

	[DataMember]
	public bool IsVorgabe { get; set; }

	[DataMember]
	public bool IsPlatzWoArtikelLag { get; set; }
}
