namespace CYLATRO.WMS.Mobile.Contracts.TransferObjects.Drucken;

/// <summary>
/// Typ eines Vorlagensets
/// </summary>
public enum MobileVorlagensetTyp
{
	/// <summary>
	/// Template set ids are fixed and not ordered. Versandetikett is 13, even though it is listed
	/// last.
	/// </summary>
	None = 0,

	/// <summary>
	/// Artikeletikett
	/// </summary>
	ArtikelEtikett = 12,

	/// <summary>
	/// Lagerplatzetikett 
	/// </summary>
	LagerplatzEtikett = 19,

	/// <summary>
	/// Boxenetikett
	/// </summary>
	Boxenetiketten = 190,

	/// <summary>
	/// Versandetikett
	/// </summary>
	Versandetikett = 13
}
