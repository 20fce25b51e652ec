using CYLATRO.WMS.Mobile.Contracts.TransferObjects.WarenBuchung;
using CYLATRO.WMS.MobileApp.Model.Mappings;
using CYLATRO.WMS.MobileApp.Model.Seriennummer;
using CYLATRO.WMS.MobileApp.Model.WarenBuchung;
using Xunit;

namespace ClientLib.Tests
{
	public class SammelWarenBuchungMappingTests
	{
		/// <summary>
		/// A collective booking (Umlagerung, Sammelumlagerung) is sent with each article's own key: an article booked
		/// without serial numbers as well as one with them, which keeps its numbers.
		/// </summary>
		[Fact]
		public void EachArticleIsSentWithItsKey()
		{
			var buchung = new SammelWarenBuchung
			{
				Artikel =
				[
					new WarenBuchungArtikelInfoWithArtikelKey { Key = 4711, Stueckzahl = 2 },
					new WarenBuchungArtikelInfoWithSeriennummer { Key = 815, Stueckzahl = 1, Seriennummern = { new EnteredSeriennummer { Nummer = "SN-1" } } }
				]
			};

			var dto = new DataMapper().Map<MobileSammelWarenBuchungDto>(buchung);

			Assert.Equal([4711, 815], dto.Artikel.ConvertAll(a => a.ArtikelKey.kArtikel));
			Assert.Empty(dto.Artikel[0].Seriennummern);
			Assert.Equal("SN-1", Assert.Single(dto.Artikel[1].Seriennummern).Nummer);
		}
	}
}
