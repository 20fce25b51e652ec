/*
 * Adds the current quantity and piece count to the base place data.
 */
using System.Runtime.Serialization;

namespace CYLATRO.WMS.Mobile.Contracts.TransferObjects.WarenLagerPlatz;

/// <summary>
/// Derives straight from MobileWarenLagerPlatzDto, so AssignValuesFromObject copies only the five
/// base fields and not these quantities.
/// </summary>
public class MobileWarenLagerPlatzArtikelDto : MobileWarenLagerPlatzDto
{
	[DataMember]
	public decimal MengeAktuell { get; set; }

	[DataMember]
	public decimal Stueckzahl { get; set; }
}
