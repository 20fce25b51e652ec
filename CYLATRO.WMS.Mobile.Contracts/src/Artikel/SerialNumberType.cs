namespace CYLATRO.WMS.Mobile.Contracts.TransferObjects.Artikel;

/// <summary>
/// Art der Chargen / Seriennummernführung
/// </summary>
public enum SerialNumberType
{
	/// <summary>
	/// Ohne Chargen / Seriennummernführung
	/// </summary>
	None = 0,

	/// <summary>
	/// Chargenführung
	/// </summary>
	SerialNumberItem = 1,

	/// <summary>
	/// Seriennummernführung
	/// </summary>
	SerialNumberTracking = 2,

	/// <summary>
	/// Lagerplatzspezifische Seriennummernführung
	/// </summary>
	WarehouseBinSpecificSerialNumberTracking = 3
}
