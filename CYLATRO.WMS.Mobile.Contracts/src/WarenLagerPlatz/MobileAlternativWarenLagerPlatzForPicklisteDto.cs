/*
 * Extends place stock with batch and MHD data by the quantity and piece count on a pick list and
 * by whether the place matches the pick list template.
 */
using System.Runtime.Serialization;

namespace CYLATRO.WMS.Mobile.Contracts.TransferObjects.WarenLagerPlatz;

/// <summary>
/// The inherited AssignValuesFromObject copies the place and MHD/batch fields but none of the three
/// properties below.
/// </summary>
public class MobileAlternativWarenLagerPlatzForPicklisteDto : MobileWarenLagerPlatzArtikelWithMhdChargeDto
{
	[DataMember]
	public bool MatchPicklistenVorlage { get; set; }

	[DataMember]
	public decimal MengeAufPickliste { get; set; }

	[DataMember]
	public decimal StueckzahlAufPickliste { get; set; }
}
