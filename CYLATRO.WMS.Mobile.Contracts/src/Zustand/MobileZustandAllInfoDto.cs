/*
 * Extends an item condition with a type, suffix, label, sort order and a supplier removal flag,
 * and extends the copy method to include them. The nested enum classifies the condition.
 */
namespace CYLATRO.WMS.Mobile.Contracts.TransferObjects.Zustand;

public class MobileZustandAllInfoDto : MobileZustandDto
{
	/// <summary>
	/// The members have the implicit values 0 to 2 in declaration order.
	/// </summary>
	public enum ZustandType
	{
		KeinEigenerArtikel,

		EigenerArtikel,

		KeinBestand
	}

	public ZustandType Typ { get; set; }

	public string Suffix { get; set; }

	public string Bezeichnung { get; set; }

	public int Sort { get; set; }

	public bool LieferantenEntfernen { get; set; }

	/// <summary>
	/// Base fields are copied first. The five extra fields follow only when the source is a
	/// MobileZustandAllInfoDto; a plain MobileZustandDto source leaves them unchanged.
	/// </summary>
	public override void AssignValuesFromObject(MobileZustandDto zustand)
	{
		base.AssignValuesFromObject(zustand);
		if (zustand is MobileZustandAllInfoDto mobileZustandAllInfoDto)
		{
			Typ = mobileZustandAllInfoDto.Typ;
			Suffix = mobileZustandAllInfoDto.Suffix;
			Bezeichnung = mobileZustandAllInfoDto.Bezeichnung;
			Sort = mobileZustandAllInfoDto.Sort;
			LieferantenEntfernen = mobileZustandAllInfoDto.LieferantenEntfernen;
		}
	}
}
