/*
 * Adds to the base warehouse data a flag telling whether the warehouse is a WMS warehouse.
 */
namespace CYLATRO.WMS.Mobile.Contracts.TransferObjects.WarenLager;

/// <summary>
/// SerializableAttribute is not inherited, so this class needs its own attribute to stay
/// serializable.
/// </summary>
[Serializable]
public class MobileWarenLagerDto : MobileWarenLagerBaseDto
{
	public bool IsWms { get; set; }
}
