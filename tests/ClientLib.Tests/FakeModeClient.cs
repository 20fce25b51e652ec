using System;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using CYLATRO.MobileApp.Shared.Core;
using CYLATRO.MobileApp.Shared.Core.Localization;
using CYLATRO.MobileApp.Shared.Core.Service.Requests;
using CYLATRO.WMS.MobileApp.Core;
using CYLATRO.WMS.MobileApp.Model;
using CYLATRO.WMS.MobileApp.Model.Artikel;
using CYLATRO.WMS.MobileApp.Model.WarenLagerPlatz;
using CYLATRO.WMS.MobileApp.Service;
using CYLATRO.WMS.MobileApp.Service.Requests;
using CYLATRO.WMS.MobileApp.Service.Requests.Authorization;
using MobileClient = CYLATRO.WMS.MobileApp.Core.MobileClient;
using ServiceProvider = CYLATRO.MobileApp.Shared.Xamarin.ServiceProvider;

namespace ClientLib.Tests
{
	/// <summary>
	/// The app as the host starts it, without pages: 001's MobileClient on the shared container,
	/// with the server "Fake" entered and a demo user logged in, so every data service is the
	/// offline backend. Only the platform's part (storage, logging, screen) is played here.
	/// </summary>
	public sealed class FakeModeClient : IMobileClientConsumer, IDisposable
	{
		private readonly ServiceProvider _serviceProvider = new ServiceProvider();
		private readonly MobileClient _client;

		private FakeModeClient()
		{
			_client = new MobileClient(this);
		}

		public static async Task<FakeModeClient> StartAsync(string user = "admin")
		{
			var app = new FakeModeClient();
			var settings = app.Get<ISettingsData>();
			// As the first page does when "Fake" is entered as server address.
			var server = new MobileServer { Name = "Demo", Url = MobileServer.FakeUrl };
			settings.SaveMobileServer(server);
			settings.CurrentMobileServer = server;

			var login = app.Get<ILoginServiceRequest>();
			login.Username = user;
			login.Passwort = "pass";
			await app.RunAsync(login);
			if (login.Result == null)
			{
				throw new InvalidOperationException("demo login failed");
			}
			return app;
		}

		public T Get<T>() => _serviceProvider.GetInstanceWithoutCaching<T>();

		/// <summary>
		/// Runs a request as a view model does and fails with its exception.
		/// </summary>
		public async Task RunAsync(IServiceRequest request)
		{
			await request.RefreshAsync();
			if (request.Exception != null)
			{
				throw request.Exception;
			}
		}

		/// <summary>The place as a scan of its name finds it.</summary>
		public async Task<WarenLagerPlatz> PlaceAsync(string name)
		{
			var request = Get<ILagerPlatzServiceRequest>();
			request.Name = name;
			await RunAsync(request);
			return request.Result;
		}

		/// <summary>The article as a scan of its number finds it.</summary>
		public async Task<Artikel> ArticleAsync(string nummer)
		{
			var request = Get<IFindArtikelByKeywordServiceListRequest>();
			request.SearchKeyword = nummer;
			await RunAsync(request);
			return request.ArtikelList.Single(a => a.Nummer == nummer);
		}

		public void Dispose() => _client.Dispose();

		#region IMobileClientConsumer: the platform's part

		public CYLATRO.MobileApp.Shared.Core.IServiceProvider GetServiceProvider() => _serviceProvider;

		public void RegisterServices()
		{
			_serviceProvider.Register<IStorage>(() => _storage);
			Silent.RegisterPlatform(_serviceProvider);
			_serviceProvider.Register<IMainThreadDispatcher>(() => new InlineDispatcher());
			Silent.Register<IApplicationInfo>(_serviceProvider);
			Silent.Register<IViewModelContainerPresenter>(_serviceProvider);
			Silent.Register<IAlertPresenter>(_serviceProvider);
		}

		public void RegisterPages(IPageMapper pageMapper)
		{
		}

		private readonly MemoryStorage _storage = new MemoryStorage();

		#endregion
	}
}
