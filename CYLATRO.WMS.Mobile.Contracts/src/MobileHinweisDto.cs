namespace CYLATRO.WMS.Mobile.Contracts.TransferObjects;

public class MobileHinweisDto
{
	/// <summary>
	/// Wraps a single text value as an object.
	/// </summary>
	public string Content { get; set; }
}
