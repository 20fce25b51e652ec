namespace CYLATRO.WMS.Mobile.Contracts.TransferObjects;

/// <summary>
/// Status einer Pickliste
/// </summary>
public enum MobilePicklistenStatus
{
	/// <summary>
	/// Gaps in the numbering leave room between states. Angelegt and InBearbeitung are 10 and 11.
	/// </summary>
	Schwebend = 5,
	Angelegt = 10,
	InBearbeitung = 11,
	Gepickt = 20,
	InBox = 30,
	Abgeschlossen = 40
}
