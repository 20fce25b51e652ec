/*
 * Numbers workflow object types. Unbekannt is 0 and so the default value, NichtVorhanden is -1,
 * and Ffn jumps to 61.
 */
namespace CYLATRO.WMS.Mobile.Contracts.TransferObjects;

public enum WorkflowObjectId
{
	NichtVorhanden = -1,
	Unbekannt = 0,
	Artikel = 1,
	WarenlagerAusgang = 2,
	Lieferantenbestellung = 3,
	Eingangsrechnung = 4,
	Kunde = 5,
	Auftrag = 6,
	Lieferschein = 7,
	Rechnung = 8,
	Gutschrift = 9,
	Pickliste = 10,
	WarenlagerEingang = 11,
	Angebot = 12,
	Kategorie = 13,
	RetourePosition = 14,
	Retoure = 15,
	Versand = 16,
	Umlagerung = 17,
	Pick = 18,
	Lagerplatz = 19,
	Ticket = 20,
	Ffn = 61
}
