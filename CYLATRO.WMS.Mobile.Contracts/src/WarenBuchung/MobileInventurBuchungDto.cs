/*
 * Carries an inventory booking as a list of counted articles, with optional AutoStore booking
 * data.
 */
using System.Runtime.Serialization;
using CYLATRO.WMS.Mobile.Contracts.TransferObjects.Artikel;
using CYLATRO.WMS.Mobile.Contracts.TransferObjects.AutoStore;

namespace CYLATRO.WMS.Mobile.Contracts.TransferObjects.WarenBuchung;

public class MobileInventurBuchungDto
{
	[DataMember]
	public List<MobileArtikelInventurDto> ArtikelList { get; set; }

	[DataMember]
	public MobileAutoStoreWarenBuchungDto AutoStoreWarenBuchung { get; set; }
}
