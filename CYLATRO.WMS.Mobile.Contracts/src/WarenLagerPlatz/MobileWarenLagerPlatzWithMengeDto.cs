/*
 * Adds a single total quantity to the base place data.
 */
using System.Runtime.Serialization;

namespace CYLATRO.WMS.Mobile.Contracts.TransferObjects.WarenLagerPlatz;

public class MobileWarenLagerPlatzWithMengeDto : MobileWarenLagerPlatzDto
{
	[DataMember]
	public decimal MengeGesamt { get; set; }
}
