/*
 * Lists storage-bin types with fixed values, with no member for 2. Each member carries a Display
 * attribute whose Name and Description can differ from the member name.
 */
using System.ComponentModel.DataAnnotations;

namespace CYLATRO.WMS.Mobile.Contracts.TransferObjects;

/// <summary>
/// Typ eines Warenlagerplatzes
/// </summary>
public enum WarenlagerPlatzTyp
{
	[Display(Name = "Standard", Description = "Standard")]
	Standard = 0,
	[Display(Name = "Regalplatz", Description = "Regalplatz")]
	Regalplatz = 1,
	[Display(Name = "Wareneingang", Description = "Wareneingang")]
	Wareneingang = 3,
	[Display(Name = "Pickwagen", Description = "Pickwagen")]
	Pickwagen = 4,
	/// <summary>
	/// The Display Name is Klaerplatz without an umlaut, while the member is Klärplatz; the
	/// description states that these bins never count toward stock.
	/// </summary>
	[Display(Name = "Klaerplatz", Description = "Klaerplatz (werden nie zum Bestand gezählt")]
	Klärplatz = 5,
	[Display(Name = "Boxenplatz", Description = "Boxenplatz")]
	Boxenplatz = 6,
	[Display(Name = "Palettenplatz", Description = "Palettenplatz")]
	Palettenplatz = 7,
	[Display(Name = "Ladenlokal", Description = "Ladenlokal")]
	Ladenlokal = 8,
	[Display(Name = "Umlagerungsplatz", Description = "Umlagerungsplatz")]
	Umlagerungsplatz = 9,
	/// <summary>
	/// ToString() gives Systemplatz here, but the Display Name reads Nicht für Benutzer sichtbar,
	/// so the shown text and the member name differ.
	/// </summary>
	[Display(Name = "Nicht für Benutzer sichtbar", Description = "Nicht für Benutzer sichtbar")]
	Systemplatz = 10,
	[Display(Name = "Retourenplatz", Description = "Retourenplatz")]
	Retourenplatz = 11,
	[Display(Name = "Kartonplatz", Description = "Kartonplatz")]
	Kartonplatz = 12,
	/// <summary>
	/// The Display Name Automatischerplatz differs from the member name Automatikplatz.
	/// </summary>
	[Display(Name = "Automatischerplatz", Description = "Beweglicher Lagerplatz eines automatischen Lagersystems")]
	Automatikplatz = 13,
	[Display(Name = "Port", Description = "Ein- oder Auslagerungsplätze eines automatischen Lagersystems")]
	Port = 14,
	[Display(Name = "Rollband", Description = "Rollband")]
	Rollband = 15,
	[Display(Name = "Vorratsplatz", Description = "Vorratsplatz")]
	Vorratsplatz = 16,
	[Display(Name = "Transferplatz", Description = "Transferplatz")]
	Transferplatz = 17,
}
