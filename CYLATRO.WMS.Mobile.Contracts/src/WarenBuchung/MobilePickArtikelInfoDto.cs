/*
 * Extends article info with the data for one pick list position: keys, shortfall handling,
 * candidate places, subset inputs, AutoStore data and a pick trolley.
 */
using CYLATRO.WMS.Mobile.Contracts.Keys;
using CYLATRO.WMS.Mobile.Contracts.TransferObjects.AutoStore;
using CYLATRO.WMS.Mobile.Contracts.TransferObjects.Picklisten;
using CYLATRO.WMS.Mobile.Contracts.TransferObjects.WarenLagerPlatz;

namespace CYLATRO.WMS.Mobile.Contracts.TransferObjects.WarenBuchung;

public class MobilePickArtikelInfoDto : MobileWarenBuchungArtikelInfoWithSeriennummerDto
{
	public PicklistePosKey PicklistePosKey { get; set; }

	public BoxPlatzKey BoxPlatzKey { get; set; }

	public MobilePickArtikelMindermengenHandling MindermengenHandling { get; set; }

	public MobilePickArtikelFehlmengenHandling FehlmengenHandling { get; set; }

	public List<MobileWarenLagerPlatzDto> WarenLagerPlatzList { get; set; }

	public List<MobileSubsetPickInputDto> SubsetEingabeValues { get; set; }

	public MobileAutoStoreWarenBuchungDto AutoStoreWarenBuchung { get; set; }

	public WarenLagerPlatzKey PickTrolleyKey { get; set; }

	/// <summary>
	/// Still serialized, but AssignValuesFromObject does not copy it.
	/// </summary>
	[Obsolete("Artikel is obsolete. Use PicklistePosKey instead.")]
	public string Artikel { get; set; }

	/// <summary>
	/// Copies the shared fields through the base first, then copies the pick-specific fields only
	/// when the source is a MobilePickArtikelInfoDto. If the source is some other
	/// MobileWarenBuchungArtikelInfo, the pick fields keep their current values. If it is null, the
	/// type test is false and nothing is copied here.
	/// </summary>
	public override void AssignValuesFromObject(MobileWarenBuchungArtikelInfo artikelInfoWithArtikelKey)
	{
		base.AssignValuesFromObject(artikelInfoWithArtikelKey);
		if (artikelInfoWithArtikelKey is MobilePickArtikelInfoDto mobilePickArtikelInfoDto)
		{
			PicklistePosKey = mobilePickArtikelInfoDto.PicklistePosKey;
			BoxPlatzKey = mobilePickArtikelInfoDto.BoxPlatzKey;
			MindermengenHandling = mobilePickArtikelInfoDto.MindermengenHandling;
			FehlmengenHandling = mobilePickArtikelInfoDto.FehlmengenHandling;
			// This assigns the list reference, so both objects share one list and changes through
			// either one show in both. The same holds for SubsetEingabeValues.
			WarenLagerPlatzList = mobilePickArtikelInfoDto.WarenLagerPlatzList;
			SubsetEingabeValues = mobilePickArtikelInfoDto.SubsetEingabeValues;
			AutoStoreWarenBuchung = mobilePickArtikelInfoDto.AutoStoreWarenBuchung;
			PickTrolleyKey = mobilePickArtikelInfoDto.PickTrolleyKey;
		}
	}
}
