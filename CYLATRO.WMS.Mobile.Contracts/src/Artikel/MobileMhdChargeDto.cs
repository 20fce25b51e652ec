/*
 * Holds a count, an Mhd date, a charge number, a subset number and a dimensions text, and can copy
 * all five from another instance.
 */
using System;
using System.Runtime.Serialization;

namespace CYLATRO.WMS.Mobile.Contracts.TransferObjects.Artikel;

public class MobileMhdChargeDto
{
	[DataMember]
	public decimal StueckzahlAktuell { get; set; }

	[DataMember]
	public DateTime Mhd { get; set; }

	[DataMember]
	public string ChargeNummer { get; set; }

	[DataMember]
	public string SubsetNumber { get; set; }

	[DataMember]
	public string Dimensionen { get; set; }

	/// <summary>
	/// Overwrites each field from the source, so a null source throws NullReferenceException.
	/// Overrides call this first, then copy their own fields.
	/// </summary>
	public virtual void AssignValuesFromObject(MobileMhdChargeDto mobileMhdChargeDto)
	{
		StueckzahlAktuell = mobileMhdChargeDto.StueckzahlAktuell;
		Mhd = mobileMhdChargeDto.Mhd;
		ChargeNummer = mobileMhdChargeDto.ChargeNummer;
		SubsetNumber = mobileMhdChargeDto.SubsetNumber;
		Dimensionen = mobileMhdChargeDto.Dimensionen;
	}
}
