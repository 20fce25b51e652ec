/*
 * Extends the shared warehouse options with settings for the mobile client: picking and
 * confirmation switches, default goods-in and returns places, AutoStore data, permanent inventory
 * modes and trolley and box settings. MobileSessionInfoDto delivers this type to the client.
 */
using CYLATRO.WMS.Mobile.Contracts.Keys;

namespace CYLATRO.WMS.Mobile.Contracts.TransferObjects.WarenLager.Options;

/// <summary>
/// This class has no override of AssignValuesFromObject, so filling it from another options object
/// sets only the inherited part; every property below keeps its earlier value.
/// </summary>
public class MobileClientWarenLagerOptionsDto : MobileBasicWarenLagerOptionsDto
{
	public bool IstPickenMobileBoxenFuellenBestaetigen { get; set; }

	public bool IstPickenMobileMengeBestaetigen { get; set; }

	public bool IstPickenMobileOhneScan { get; set; }

	public bool IstWeEkEingabe { get; set; }

	public bool IstSelectPlatzByTouch { get; set; }

	/// <summary>
	/// WeWarenLagerPlatz and RetourenWarenLagerPlatz are keys only; the place data must be loaded
	/// separately.
	/// </summary>
	public WarenLagerPlatzKey WeWarenLagerPlatz { get; set; }

	public WarenLagerPlatzKey RetourenWarenLagerPlatz { get; set; }

	public bool IstCreateInventurNumberOfPlatzManuel { get; set; }

	public bool IsWmsLager { get; set; }

	public bool IstWareingangOhneScan { get; set; }

	public bool IstNachschubOhneScan { get; set; }

	public bool IstLagerplatzBestaetigenActive { get; set; }

	public bool IsAutoStoreAvailable { get; set; }

	/// <summary>
	/// A plain int with no bounds enforced here.
	/// </summary>
	public int AutoStoreContentCapacitySteps { get; set; }

	public bool VersandHinweisBestaetigen { get; set; }

	public bool IstPermanentInventurProcedureSkip { get; set; }

	public bool IstPermanentInventurProcedureDirekt { get; set; }

	public bool IstPermanentInventurCheckList { get; set; }

	public bool IsMixMhdChargenHinweisEnabled { get; set; }

	public bool HideTargetStockInMobileInventur { get; set; }

	public bool IsDynamicBoxEnabled { get; set; }

	/// <summary>
	/// An int, not a flag, so values other than 0 and 1 can be sent.
	/// </summary>
	public int FixPickingTrolley { get; set; }

	public bool DisplayMhdChargeInMobileInventory { get; set; }
}
