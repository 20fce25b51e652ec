/*
 * Carries a place-level booking with a comment, optional AutoStore data and serial numbers grouped
 * per article.
 */
using System.Runtime.Serialization;
using CYLATRO.WMS.Mobile.Contracts.TransferObjects.AutoStore;

namespace CYLATRO.WMS.Mobile.Contracts.TransferObjects.WarenBuchung;

public class MobilePlatzWarenBuchungDto
{
	[DataMember]
	public string Kommentar { get; set; }

	[DataMember]
	public MobileAutoStoreWarenBuchungDto AutoStoreWarenBuchung { get; set; }

	/// <summary>
	/// Uses the same per-article grouping as MobileLagerWarenBuchungDto.Seriennummern.
	/// </summary>
	[DataMember]
	public List<MobileListOfEnteredSeriennummerByArtikelDto> Seriennummern { get; set; }
}
