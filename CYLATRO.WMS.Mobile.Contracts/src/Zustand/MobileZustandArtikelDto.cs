/*
 * Links a condition key to an article key and a second, main article key.
 */
using CYLATRO.WMS.Mobile.Contracts.Keys;

namespace CYLATRO.WMS.Mobile.Contracts.TransferObjects.Zustand;

public class MobileZustandArtikelDto
{
	public ArtikelZustandKey ArtikelZustandKey { get; set; }

	/// <summary>
	/// ArtikelKey and HauptartikelKey share a type, so nothing but the property name tells them
	/// apart.
	/// </summary>
	public ArtikelKey ArtikelKey { get; set; }

	public ArtikelKey HauptartikelKey { get; set; }
}
