/*
 * Adds an order key and a box place key to article info that also carries serial numbers.
 */
using CYLATRO.WMS.Mobile.Contracts.Keys;

namespace CYLATRO.WMS.Mobile.Contracts.TransferObjects.WarenBuchung;

/// <summary>
/// This class does not override AssignValuesFromObject, so that method sets neither of the two
/// keys.
/// </summary>
public class MobileBoxenFuellenArtikelInfoDto : MobileWarenBuchungArtikelInfoWithSeriennummerDto
{
	public VerkaufAuftragKey BestellungKey { get; set; }

	public BoxPlatzKey BoxPlatzKey { get; set; }
}
