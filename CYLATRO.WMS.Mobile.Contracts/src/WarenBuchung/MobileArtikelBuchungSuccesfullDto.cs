/*
 * Reports one article booking result, with key, list index, number, quantities and an
 * over-quantity flag.
 */
using System.Runtime.Serialization;
using CYLATRO.WMS.Mobile.Contracts.Keys;

namespace CYLATRO.WMS.Mobile.Contracts.TransferObjects.WarenBuchung;

public class MobileArtikelBuchungSuccesfullDto
{
	[DataMember]
	public ArtikelKey ArtikelKey { get; set; }

	/// <summary>
	/// ListIndex ties this result back to the position of the article in the list that was booked.
	/// </summary>
	[DataMember]
	public int ListIndex { get; set; }

	[DataMember]
	public string ArtikelNummer { get; set; }

	/// <summary>
	/// Menge and Stueckzahl are separate decimals, so one can be set without the other.
	/// </summary>
	[DataMember]
	public decimal Menge { get; set; }

	[DataMember]
	public decimal Stueckzahl { get; set; }

	public bool IsUebermenge { get; set; }
}
