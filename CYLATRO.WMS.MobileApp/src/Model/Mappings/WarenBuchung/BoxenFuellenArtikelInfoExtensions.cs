/*
 * Builds a MobileBoxenFuellenArtikelInfoDto from the app's BoxenFuellenArtikelInfo by reusing the
 * WarenBuchungArtikelInfo mapping and wrapping the raw keys in contract key types.
 */
using CYLATRO.WMS.Mobile.Contracts.Keys;
using CYLATRO.WMS.Mobile.Contracts.TransferObjects.WarenBuchung;
using CYLATRO.WMS.MobileApp.Model.WarenBuchung;

namespace CYLATRO.WMS.MobileApp.Model.Mappings.WarenBuchung
{
	public static class BoxenFuellenArtikelInfoExtensions
	{
		public static MobileBoxenFuellenArtikelInfoDto Map(this BoxenFuellenArtikelInfo source)
		{
			var sourceArticle = WarenBuchungArtikelInfoExtensions.Map(source);
			var result = new MobileBoxenFuellenArtikelInfoDto();

			// The keys are set after the shared copy, so they win over anything
			// AssignValuesFromObject wrote.
			result.AssignValuesFromObject(sourceArticle);
			result.ArtikelKey = new ArtikelKey(source.ArtikelKey);
			result.BestellungKey = new VerkaufAuftragKey(source.BestellungKey);
			result.BoxPlatzKey = new BoxPlatzKey(source.BoxPlatzKey);
			return result;
		}
	}
}
