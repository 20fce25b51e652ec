/*
 * Adds a comment, an inventory date and a maximum weight to the base place data.
 */
using System.Runtime.Serialization;

namespace CYLATRO.WMS.Mobile.Contracts.TransferObjects.WarenLagerPlatz;

public class MobileWarenLagerPlatzAllInfoDto : MobileWarenLagerPlatzDto
{
	[DataMember]
	public string Kommentar { get; set; }

	/// <summary>
	/// A non-nullable DateTime; an unset date reads as DateTime.MinValue.
	/// </summary>
	[DataMember]
	public DateTime WmsInventurDatum { get; set; }

	[DataMember]
	public decimal GewichtMax { get; set; }
}
