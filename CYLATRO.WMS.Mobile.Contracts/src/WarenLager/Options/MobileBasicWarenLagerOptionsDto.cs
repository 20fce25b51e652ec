
/*
 * Holds the warehouse options shared by the client and the server variants: process switches,
 * comment requirements, over-delivery rules, inventory settings and the delivery note input mode.
 * The client variant and MobileWarenLagerOptionsDto both derive from this class, and
 * AssignValuesFromObject lets one variant be filled from the other through this common part. No
 * class here overrides it, so only the shared options move across.
 */
namespace CYLATRO.WMS.Mobile.Contracts.TransferObjects.WarenLager.Options;

public class MobileBasicWarenLagerOptionsDto
{
	public bool IstProzessChargenAktiv { get; set; }

	public bool IstProzessMhdAktiv { get; set; }

	public bool IstProzessTeilmengenAktiv { get; set; }

	public bool IstVersandprozessEazyShippingAktiv { get; set; }

	public bool IstVersandboxenProzessAktiv { get; set; }

	public bool IstVersandboxenProzessmitRoKoAktiv { get; set; }

	public bool IstVersandprozessRoKoAktiv { get; set; }

	public bool IstPickenMobileBoxenDirektTauschen { get; set; }

	public bool IstKommentarPflichtMinusbuchung { get; set; }

	public bool IstKommentarPflichtPlusbuchung { get; set; }

	public bool IstKommentarPflichtUmlagerung { get; set; }

	public bool IstKommentarPflichtInventur { get; set; }

	public bool IstKommentarPflichtArtikelZustandAendern { get; set; }

	public bool IstUeberlieferungAllowed { get; set; }

	public bool IstUeberlieferungNachfragen { get; set; }

	public bool IsCreateInventurActive { get; set; }

	/// <summary>
	/// Plain ints with no range checks here; only AssignValuesFromObject copies them.
	/// </summary>
	public int CreateInventurMobilePeriod { get; set; }

	public int CreateInventurMobileInterval { get; set; }

	public bool IstWareingangBestellungAnzeigen { get; set; }

	public LieferscheinEingabeStatus LieferscheinEingabe { get; set; }

	public bool IstMobileInventurOhneVorladen { get; set; }

	/// <summary>
	/// Copies each of the 21 properties declared in this class, in an order that differs from the
	/// declarations. A new property must be added here too, or copies will silently keep its old
	/// value. A null argument throws NullReferenceException at the first read. Properties of a
	/// derived class are neither read nor written, so copying a MobileWarenLagerOptionsDto into a
	/// MobileClientWarenLagerOptionsDto changes only these 21 values and leaves the client-only
	/// ones unchanged.
	/// </summary>
	public virtual void AssignValuesFromObject(MobileBasicWarenLagerOptionsDto basicOptions)
	{
		IstKommentarPflichtArtikelZustandAendern = basicOptions.IstKommentarPflichtArtikelZustandAendern;
		IstKommentarPflichtInventur = basicOptions.IstKommentarPflichtInventur;
		IstKommentarPflichtMinusbuchung = basicOptions.IstKommentarPflichtMinusbuchung;
		IstKommentarPflichtPlusbuchung = basicOptions.IstKommentarPflichtPlusbuchung;
		IstKommentarPflichtUmlagerung = basicOptions.IstKommentarPflichtUmlagerung;
		IstProzessChargenAktiv = basicOptions.IstProzessChargenAktiv;
		IstProzessMhdAktiv = basicOptions.IstProzessMhdAktiv;
		IstUeberlieferungAllowed = basicOptions.IstUeberlieferungAllowed;
		IstUeberlieferungNachfragen = basicOptions.IstUeberlieferungNachfragen;
		IstVersandboxenProzessAktiv = basicOptions.IstVersandboxenProzessAktiv;
		IstVersandboxenProzessmitRoKoAktiv = basicOptions.IstVersandboxenProzessmitRoKoAktiv;
		IstVersandprozessEazyShippingAktiv = basicOptions.IstVersandprozessEazyShippingAktiv;
		IstVersandprozessRoKoAktiv = basicOptions.IstVersandprozessRoKoAktiv;
		IstPickenMobileBoxenDirektTauschen = basicOptions.IstPickenMobileBoxenDirektTauschen;
		IsCreateInventurActive = basicOptions.IsCreateInventurActive;
		CreateInventurMobilePeriod = basicOptions.CreateInventurMobilePeriod;
		CreateInventurMobileInterval = basicOptions.CreateInventurMobileInterval;
		IstWareingangBestellungAnzeigen = basicOptions.IstWareingangBestellungAnzeigen;
		IstProzessTeilmengenAktiv = basicOptions.IstProzessTeilmengenAktiv;
		IstMobileInventurOhneVorladen = basicOptions.IstMobileInventurOhneVorladen;
		LieferscheinEingabe = basicOptions.LieferscheinEingabe;
	}
}
