/*
 * Adds the counted quantity, the target quantity and a counted flag to the base place data.
 */
using System.Runtime.Serialization;

namespace CYLATRO.WMS.Mobile.Contracts.TransferObjects.WarenLagerPlatz;

/// <summary>
/// Not copied by AssignValuesFromObject, which this class leaves un-overridden.
/// </summary>
public class MobileWarenLagerPlatzInventurDto : MobileWarenLagerPlatzDto
{
	[DataMember]
	public decimal IstMenge { get; set; }

	[DataMember]
	public decimal SollMenge { get; set; }

	[DataMember]
	public bool InvGezaehlt { get; set; }
}
