using System.Threading.Tasks;
using CYLATRO.WMS.MobileApp.Data.Services;
using CYLATRO.WMS.MobileApp.Model;
using CYLATRO.WMS.MobileApp.Service;
using Xunit;

namespace ClientLib.Tests
{
	public class BackendChoiceTests
	{
		/// <summary>
		/// Only the address "Fake" runs on the offline simulation: choosing a live server after it
		/// must hand the bookings to the live backend again, and choosing "Fake" once more back.
		/// </summary>
		[Fact]
		public async Task TheServerAddressDecidesWhichBackendBooks()
		{
			using var app = await FakeModeClient.StartAsync();
			var settings = app.Get<ISettingsData>();
			var fake = settings.CurrentMobileServer;

			settings.CurrentMobileServer = new MobileServer { Name = "Live", Url = "https://wms.example.com" };
			Assert.IsType<CYLATRO.WMS.MobileApp.Data.Providers.Server.WarenBuchungService>(app.Get<IWarenBuchungService>());

			settings.CurrentMobileServer = fake;
			Assert.IsType<CYLATRO.WMS.MobileApp.Data.Providers.Local.WarenBuchungService>(app.Get<IWarenBuchungService>());
		}
	}
}
