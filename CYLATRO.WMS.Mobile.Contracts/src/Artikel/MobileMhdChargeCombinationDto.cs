/*
 * Extends MobileMhdChargeDto with the obsolete MengeAktuell and two flags, and copies these on top
 * of the base fields when the source is itself a combination.
 */
using System;
using System.Runtime.Serialization;

namespace CYLATRO.WMS.Mobile.Contracts.TransferObjects.Artikel;

public class MobileMhdChargeCombinationDto : MobileMhdChargeDto
{
	[DataMember]
	[Obsolete("MengeAktuell is obsolete. Use StueckzahlAktuell instead.", false)]
	public decimal MengeAktuell { get; set; }

	[DataMember]
	public bool IsCutNeeded { get; set; }

	[DataMember]
	public bool IsSelected { get; set; }

	public override void AssignValuesFromObject(MobileMhdChargeDto mobileMhdChargeDto)
	{
		base.AssignValuesFromObject(mobileMhdChargeDto);

		// A plain MobileMhdChargeDto source leaves MengeAktuell, IsCutNeeded and IsSelected
		// unchanged on this object.
		if (mobileMhdChargeDto is MobileMhdChargeCombinationDto combination)
		{
			MengeAktuell = combination.MengeAktuell;
			IsCutNeeded = combination.IsCutNeeded;
			IsSelected = combination.IsSelected;
		}
	}
}
