using System.Runtime.Serialization;

using CYLATRO.WMS.Mobile.Contracts.TransferObjects.Artikel;

namespace CYLATRO.WMS.Mobile.Contracts.TransferObjects.Picklisten;

/// <summary>
/// Groups the orders of a pick with the detail records of its articles, as two independent lists.
/// </summary>
public class MobilePickDetailsDto
{
	[DataMember]
	public List<MobilePickBestellungDto> Bestellungen { get; set; }

	[DataMember]
	public List<MobileArtikelDetailDto> ArtikelDetails { get; set; }
}
