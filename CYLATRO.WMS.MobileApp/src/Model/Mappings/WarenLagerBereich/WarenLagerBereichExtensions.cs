/*
 * Builds a MobileWarenLagerBereichDto from the app's WarenLagerBereich, wrapping the plain id back
 * in a WarenLagerBereichKey.
 */
using CYLATRO.WMS.Mobile.Contracts.Keys;
using CYLATRO.WMS.Mobile.Contracts.TransferObjects.WarenLagerBereich;
using CYLATRO.WMS.MobileApp.Model.WarenLagerBereich;

namespace CYLATRO.WMS.MobileApp.Model.Mappings.WarenLagerBereich
{
    public static class WarenLagerBereichExtensions
    {
		/// <summary>
		/// A Key of 0 is still wrapped, so the DTO gets a key object and never null.
		/// </summary>
		public static MobileWarenLagerBereichDto Map(this MobileApp.Model.WarenLagerBereich.WarenLagerBereich source) =>
			new MobileWarenLagerBereichDto
			{
				Kuerzel = source.Kuerzel,
				LagerBereichKey = new WarenLagerBereichKey(source.Key)
			};
    }
}
