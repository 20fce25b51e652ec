/*
 * Adds to the shared warehouse options a second set of settings, many of them ints whose meaning
 * the class does not define. It does not override AssignValuesFromObject, so these values are
 * neither copied nor read when an options object is filled through the base method.
 */
namespace CYLATRO.WMS.Mobile.Contracts.TransferObjects.WarenLager.Options;

public class MobileWarenLagerOptionsDto : MobileBasicWarenLagerOptionsDto
{
	public int WePlatzSortierung { get; set; }

	public bool IstWeAbgelaufenesMhdEinbuchenAllowed { get; set; }

	public bool IstFreierWeLieferantenArtikelAutoZuordnung { get; set; }

	public int WeEkHandling { get; set; }

	public bool IstWeHinweisArtikelAnmerkung { get; set; }

	public int WEHinweisArtikelEigenesFeld { get; set; }

	/// <summary>
	/// Holds an int, not a WarenLagerPlatzKey as the client options do for places.
	/// </summary>
	public int WarenlagerPlatzInBearbeitungKey { get; set; }

	public int CreateInventurMobilePlatz { get; set; }

	public int CreateInventurMobileNumberOfPlatzDefault { get; set; }

	public bool IstFirstAuftragsPicklistenVorlageVerwenden { get; set; }

	public int AutoAbmeldenInMinutes { get; set; }

	public int BoxenprozessArtikelAttributeBeachten { get; set; }

	public bool IstPoolRoKo { get; set; }

	public bool istTeillieferbarUmlagern { get; set; }

	public bool IstPickHinweisArtikelAnmerkung { get; set; }

	public int PickHinweisArtikelEigenesFeld { get; set; }

	public bool MhdChargeAnywhere { get; set; }

	public int MixMhdChargen { get; set; }

	public bool MhdChargenOnDifferendPlatzen { get; set; }

	public bool DisplayTargetStockInMobileInventur { get; set; }
}
