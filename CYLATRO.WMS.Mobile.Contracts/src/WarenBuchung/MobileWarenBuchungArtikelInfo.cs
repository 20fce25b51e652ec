/*
 * Base article data for a goods booking: batch, best-before date, subset number and values, and
 * the quantity. Stueckzahl falls back to the obsolete Menge when it holds zero, and
 * AssignValuesFromObject copies these fields so subclasses can extend the copy.
 */
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;

using CYLATRO.WMS.Mobile.Contracts.TransferObjects.Artikel;

namespace CYLATRO.WMS.Mobile.Contracts.TransferObjects.WarenBuchung;

public class MobileWarenBuchungArtikelInfo
{
	/// <summary>
	/// Backing field for Stueckzahl; zero here means no count set and makes the getter use Menge.
	/// </summary>
	private decimal _stueckzahl;

	[DataMember]
	public string Charge { get; set; }

	[DataMember]
	public DateTime Mhd { get; set; }

	[DataMember]
	[Obsolete("Menge is obsolete. Use Stueckzahl instead.")]
	public decimal Menge { get; set; }

	[DataMember]
	[StringLength(100)]
	public string SubsetNumber { get; set; }

	[DataMember]
	public List<MobileArtikelSubsetValueDto> SubsetValues { get; set; }

	[DataMember]
	public decimal Stueckzahl
	{
		// Example: a client that sends only Menge = 5 reads Stueckzahl as 5; after Stueckzahl = 3
		// it reads 3; setting Stueckzahl back to 0 returns to Menge.
		get => _stueckzahl == 0 ? Menge : _stueckzahl;
		set => _stueckzahl = value;
	}

	/// <summary>
	/// Copies the effective Stueckzahl, so a source holding only Menge = 5 gives this object
	/// Stueckzahl 5, while this object's own Menge stays unchanged. SubsetValues is assigned by
	/// reference, so both objects then share one list.
	/// </summary>
	public virtual void AssignValuesFromObject(MobileWarenBuchungArtikelInfo artikelInfoWithArtikelKey)
	{
		Charge = artikelInfoWithArtikelKey.Charge;
		Mhd = artikelInfoWithArtikelKey.Mhd;
		Stueckzahl = artikelInfoWithArtikelKey.Stueckzahl;
		SubsetNumber = artikelInfoWithArtikelKey.SubsetNumber;
		SubsetValues = artikelInfoWithArtikelKey.SubsetValues;
	}
}
