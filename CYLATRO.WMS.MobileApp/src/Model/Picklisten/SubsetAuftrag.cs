/*
 * Counts the pieces picked for one order position of a subset, with equality by AuftragPosKey
 * only. AddMenge adds one piece, and IsFinished holds once Stueckzahl reaches StueckzahlAuftrag.
 * Menge scales pieces by BestandFactor, so 3 pieces at 2.5 give 7.5.
 */
namespace CYLATRO.WMS.MobileApp.Model.Picklisten
{
	public class SubsetAuftrag
	{
		public decimal Stueckzahl { get; set; }
		public decimal StueckzahlAuftrag { get; set; }
		public decimal BestandFactor { get; set; }
		public string? SubsetDimensionen { get; set; }
		public int AuftragPosKey { get; set; }
		public int PicklistePosKey { get; set; }
		public string? AuftragsNummer { get; set; }

		public bool IsFinished => Stueckzahl >= StueckzahlAuftrag;

		public decimal Menge => Stueckzahl * BestandFactor;

		public void AddMenge()
		{
			Stueckzahl += 1;
		}

		public override bool Equals(object? obj)
		{
			return obj is SubsetAuftrag subsetAuftrag && subsetAuftrag.AuftragPosKey == AuftragPosKey;
		}
	}
}
