/*
 * Adds quantity, piece count, batch, MHD and subset data to a warehouse place, and extends the
 * place copy method to include them. The two pick list and suggestion place types build on this
 * class.
 */
using System.Runtime.Serialization;

namespace CYLATRO.WMS.Mobile.Contracts.TransferObjects.WarenLagerPlatz;

public class MobileWarenLagerPlatzArtikelWithMhdChargeDto : MobileWarenLagerPlatzDto
{
	[DataMember]
	public decimal MengeAktuell { get; set; }

	[DataMember]
	public decimal Stueckzahl { get; set; }

	[DataMember]
	public string Charge { get; set; }

	/// <summary>
	/// A non-nullable DateTime, so a place without an MHD holds DateTime.MinValue unless a value is
	/// set.
	/// </summary>
	[DataMember]
	public DateTime Mhd { get; set; }

	[DataMember]
	public string SubsetNumber { get; set; }

	[DataMember]
	public string SubsetDimension { get; set; }

	/// <summary>
	/// The base copies the five place fields first; the six fields below follow only when the
	/// source is this type or one derived from it. For example, a MobileWarenLagerPlatzArtikelDto
	/// source has MengeAktuell and Stueckzahl too but is not in this branch, so only its base
	/// fields arrive and this object keeps its own quantities.
	/// </summary>
	public override void AssignValuesFromObject(MobileWarenLagerPlatzDto zustand)
	{
		base.AssignValuesFromObject(zustand);
		if (zustand is MobileWarenLagerPlatzArtikelWithMhdChargeDto mobileWarenLagerPlatzArtikelWithMhdChargeDto)
		{
			MengeAktuell = mobileWarenLagerPlatzArtikelWithMhdChargeDto.MengeAktuell;
			Stueckzahl = mobileWarenLagerPlatzArtikelWithMhdChargeDto.Stueckzahl;
			Charge = mobileWarenLagerPlatzArtikelWithMhdChargeDto.Charge;
			Mhd = mobileWarenLagerPlatzArtikelWithMhdChargeDto.Mhd;
			SubsetNumber = mobileWarenLagerPlatzArtikelWithMhdChargeDto.SubsetNumber;
			SubsetDimension = mobileWarenLagerPlatzArtikelWithMhdChargeDto.SubsetDimension;
		}
	}
}
