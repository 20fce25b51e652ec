/*
 * Carries one put-away booking: the articles, an optional delivery advice package, supplier and
 * order keys, and the delivery note data.
 */
using System.Runtime.Serialization;
using CYLATRO.WMS.Mobile.Contracts.Keys;
using CYLATRO.WMS.Mobile.Contracts.TransferObjects.LieferAvis;

namespace CYLATRO.WMS.Mobile.Contracts.TransferObjects.WarenBuchung;

public class MobileEinlagerungDto
{
	[DataMember]
	public List<MobileWarenBuchungArtikelInfoEinlagerungDto> Artikel { get; set; }

	[DataMember]
	public MobileLieferAvisPaketDto LieferAvisPaket { get; set; }

	[DataMember]
	public LieferantKey LieferantKey { get; set; }

	[DataMember]
	public LieferantenBestellungKey LieferantenBestellungKey { get; set; }

	[DataMember]
	public string Lieferschein { get; set; }

	/// <summary>
	/// Lieferdatum is a non-nullable DateTime, so if it is never set it stays DateTime.MinValue.
	/// </summary>
	[DataMember]
	public DateTime Lieferdatum { get; set; }

	[DataMember]
	public string Kommentar { get; set; }
}
