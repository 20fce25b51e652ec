namespace CYLATRO.WMS.Mobile.Contracts.TransferObjects;

/// <summary>
/// Nachschub-Liste nach Lagerplatz-Sortierung oder nach Menge
/// </summary>
public enum MobileNachschubSortierung
{
	/// <summary>
	/// This enum has no explicit values, so position decides the number: MengeUmzulagern is 0.
	/// </summary>
	MengeUmzulagern,
	Lagerplatzsortierung
}
