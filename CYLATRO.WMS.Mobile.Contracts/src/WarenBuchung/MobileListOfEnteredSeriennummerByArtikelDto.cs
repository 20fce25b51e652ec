/*
 * Groups the serial numbers entered for one article. MobileLagerWarenBuchungDto and
 * MobilePlatzWarenBuchungDto send lists of these.
 */
using System.Runtime.Serialization;
using CYLATRO.WMS.Mobile.Contracts.Keys;
using CYLATRO.WMS.Mobile.Contracts.TransferObjects.Seriennummer;

namespace CYLATRO.WMS.Mobile.Contracts.TransferObjects.WarenBuchung;

public class MobileListOfEnteredSeriennummerByArtikelDto
{
	[DataMember]
	public ArtikelKey ArtikelKey { get; set; }

	/// <summary>
	/// May hold several entries for the same ArtikelKey; nothing in the class merges them.
	/// </summary>
	[DataMember]
	public List<MobileEnteredSeriennummerDto> EnteredSeriennummer { get; set; }
}
