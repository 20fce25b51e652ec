/*
 * Request for booking exactly one article info with serial numbers, plus a comment.
 */
using System.Runtime.Serialization;

namespace CYLATRO.WMS.Mobile.Contracts.TransferObjects.WarenBuchung;

public class MobileSingleWarenBuchungDto
{
	[DataMember]
	public MobileWarenBuchungArtikelInfoWithSeriennummerDto ArtikelInfo { get; set; }

	[DataMember]
	public string Kommentar { get; set; }
}
