namespace CYLATRO.WMS.Mobile.Contracts.TransferObjects.Picklisten;

/// <summary>
/// Pickliste Sortierung
/// </summary>
public enum MobilePicklisteSortierung
{
	/// <summary>
	/// Values are implicit by position, so reordering changes what is sent.
	/// </summary>
	Artikelnummer,
	Lagerkommentar_1,
	Lagerkommentar_2
}
