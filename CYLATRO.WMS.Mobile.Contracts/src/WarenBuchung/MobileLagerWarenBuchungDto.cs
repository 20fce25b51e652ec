/*
 * Carries a warehouse-level booking: a comment, the booking mode and the entered serial numbers
 * grouped per article.
 */
using System.Runtime.Serialization;

namespace CYLATRO.WMS.Mobile.Contracts.TransferObjects.WarenBuchung;

public class MobileLagerWarenBuchungDto
{
	[DataMember]
	public string Kommentar { get; set; }

	[DataMember]
	public MobileLagerWarenBuchungMode Mode { get; set; }

	[DataMember]
	public List<MobileListOfEnteredSeriennummerByArtikelDto> Seriennummern { get; set; }
}
