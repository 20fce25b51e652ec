namespace CYLATRO.WMS.Mobile.Contracts.TransferObjects;

/// <summary>
/// Mögliche Fehler der Pickliste
/// </summary>
public enum CreatePicklisteError
{
	/// <summary>
	/// The non-zero codes lie in the large-number range and must stay stable for the clients.
	/// </summary>
	None = 0,
	Error = 202000022,
	CreateWithError = 202000023,
	NothingToCreate = 202000024,
	FFNError_EmptyPickliste = 202000025,
	MinAuftraegeError = 202000026
}
