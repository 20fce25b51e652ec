using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using CYLATRO.MobileApp.Shared.Core;
using CYLATRO.MobileApp.Shared.Core.Localization;
using CYLATRO.MobileApp.Shared.Core.ViewModel.Base;
using CYLATRO.WMS.MobileApp.Core;
using CYLATRO.WMS.MobileApp.Domain;
using CYLATRO.WMS.MobileApp.Model;
using CYLATRO.WMS.MobileApp.Service;
using MobileClient = CYLATRO.WMS.MobileApp.Core.MobileClient;
using ServiceProvider = CYLATRO.MobileApp.Shared.Xamarin.ServiceProvider;

namespace ClientLib.Tests
{
	/// <summary>
	/// The app as the host starts it, with its controllers, navigation and view models, in Fake mode, on a screen
	/// that shows view models instead of pages. As on the device, the app's work runs on one main thread: here the
	/// test's thread while it waits (<see cref="Until"/>); the screen, like the renderer, tells a view model that it
	/// appears or disappears once the navigation is done. Alerts stay open until the test answers them.
	/// </summary>
	public sealed class FakeModeScreen : IMobileClientConsumer, IViewModelContainerPresenter, IAlertPresenter, IActionSheetPresenter, IMainThreadDispatcher, IDisposable
	{
		/// <summary>The page keys the tests go through, each shown as a plain container.</summary>
		private static readonly string[] PageKeys =
		{
			"Startup.EnterMobileServer", "Startup.Login", "Dashboard", "Info.Search", "Info.Artikel", "Info.LagerPlatz",
			"Sammelkommissionierung.SelectPickliste",
			"Umlagerung.SelectQuellLagerPlatz", "Umlagerung.SelectArtikel", "Umlagerung.SelectZielLagerPlatzForArtikelList",
			"Wareneingang.SelectBestellungOrLieferant", "Wareneingang.SelectArtikel", "Wareneingang.SelectLagerPlatz",
			"NachschubProduktion.SelectPickliste", "NachschubProduktion.SelectBereich", "NachschubProduktion.SelectBox",
			"NachschubProduktion.DistributeArtikel", "NachschubProduktion.LagerplatzBestaetigung",
		};

		[ThreadStatic] private static bool t_onMain;
		private readonly BlockingCollection<Action> _main = new BlockingCollection<Action>();
		private readonly ServiceProvider _serviceProvider = new ServiceProvider();
		private readonly MemoryStorage _storage = new MemoryStorage();
		private readonly List<IViewModelContainer> _stack = new List<IViewModelContainer>();
		private readonly MobileClient _client;
		private BaseViewModel _shown;

		private FakeModeScreen()
		{
			_client = new MobileClient(this);
		}

		/// <summary>The open alert, to be answered (true: accept); null when none is open.</summary>
		public Action<bool> Alert { get; private set; }

		/// <summary>The titles of the last action sheet shown, its cancel button last; null when none was shown.</summary>
		public string[] ActionSheet { get; private set; }

		/// <summary>The page shown on top, as the user sees it.</summary>
		public IViewModelContainer Top => _stack.LastOrDefault();

		/// <summary>
		/// Starts the app; with a user, the server "Fake" is saved as on an earlier start and the user logs in to the
		/// dashboard, without one it is the first start.
		/// </summary>
		public static FakeModeScreen Start(string user = null)
		{
			var app = new FakeModeScreen();
			if (user != null)
			{
				var server = new MobileServer { Name = "Demo", Url = MobileServer.FakeUrl };
				app.Get<ISettingsData>().SaveMobileServer(server);
				app.Get<ISettingsData>().CurrentMobileServer = server;
			}

			app.Post(app._client.OnStart);
			if (user != null)
			{
				app.Shown<CYLATRO.WMS.MobileApp.ViewModel.Startup.LoginViewModel>();
				app.Get<IAuthorizationDomain>().Login(user, "pass");
				app.Shown<CYLATRO.WMS.MobileApp.ViewModel.Dashboard.DashboardViewModel>();
			}

			return app;
		}

		public T Get<T>() => _serviceProvider.GetInstanceWithoutCaching<T>();

		/// <summary>Runs on the main thread, as the platform posts input there.</summary>
		public void Post(Action action) => _main.Add(action);

		/// <summary>A barcode scanned on the page shown.</summary>
		public void Scan(string code) => Post(() => _shown.HandleBluetoothInput(code));

		/// <summary>Runs the main thread until the condition holds; fails after 10 seconds.</summary>
		public void Until(Func<bool> condition)
		{
			var context = SynchronizationContext.Current;
			SynchronizationContext.SetSynchronizationContext(null);
			t_onMain = true;
			try
			{
				var end = DateTime.UtcNow.AddSeconds(10);
				while (true)
				{
					while (_main.TryTake(out var queued))
					{
						queued();
					}

					if (condition())
					{
						return;
					}

					if (_main.TryTake(out var next, 20))
					{
						next();
					}
					else if (DateTime.UtcNow > end)
					{
						throw new TimeoutException("still waiting; shown: " + (_shown?.GetType().Name ?? "a page without view model"));
					}
				}
			}
			finally
			{
				t_onMain = false;
				SynchronizationContext.SetSynchronizationContext(context);
			}
		}

		/// <summary>Waits until a page of the view model's type is shown, with no progress over it, and returns its view model.</summary>
		public T Shown<T>() where T : BaseViewModel
		{
			Until(() => _shown is T && _shown.HasAppearance && !Get<IProgressService>().IsShowingProgress());
			return (T)_shown;
		}

		public void Dispose() => _client.Dispose();

		/// <summary>The renderer's part, after each change of the pages: the page gone disappears, the new one appears.</summary>
		private void Render()
		{
			var top = Top?.CoreViewModel;
			if (ReferenceEquals(top, _shown))
			{
				return;
			}

			_shown?.OnDisappearing();
			_shown = top;
			top?.OnAppearing();
		}

		#region IMobileClientConsumer: the platform's part

		public CYLATRO.MobileApp.Shared.Core.IServiceProvider GetServiceProvider() => _serviceProvider;

		public void RegisterServices()
		{
			_serviceProvider.Register<IStorage>(() => _storage);
			Silent.RegisterPlatform(_serviceProvider);
			_serviceProvider.Register<IMainThreadDispatcher>(() => this);
			_serviceProvider.Register<IViewModelContainerPresenter>(() => this);
			_serviceProvider.Register<IAlertPresenter>(() => this);
			_serviceProvider.Register<IActionSheetPresenter>(() => this);
			_serviceProvider.Register(() => DispatchProxy.Create<IApplicationInfo, AppInfo>());
		}

		public void RegisterPages(IPageMapper pageMapper)
		{
			foreach (var key in PageKeys)
			{
				pageMapper.RegisterPage(key, typeof(Page));
			}
		}

		#endregion

		#region The main thread, the screen and its alerts

		void IMainThreadDispatcher.Invoke(Action action)
		{
			if (t_onMain)
			{
				action();
			}
			else
			{
				Post(action);
			}
		}

		Task IMainThreadDispatcher.InvokeAsync(Func<Task> func)
		{
			if (t_onMain)
			{
				return func();
			}

			var done = new TaskCompletionSource<bool>();
			Post(() => func().ContinueWith(t => done.SetResult(true)));
			return done.Task;
		}

		Task IViewModelContainerPresenter.SetRootPageAsync(IViewModelContainer container)
		{
			_stack.Clear();
			return ((IViewModelContainerPresenter)this).ShowPageAsync(container);
		}

		Task IViewModelContainerPresenter.ShowPageAsync(IViewModelContainer container, int pagesToRemoveBefore)
		{
			_stack.Add(container);
			_stack.RemoveRange(Math.Max(0, _stack.Count - 1 - pagesToRemoveBefore), Math.Min(pagesToRemoveBefore, _stack.Count - 1));
			Post(Render);
			return Task.CompletedTask;
		}

		Task IViewModelContainerPresenter.ShowPageModalAsync(IViewModelContainer container, int pagesToRemoveBefore) =>
			((IViewModelContainerPresenter)this).ShowPageAsync(container, pagesToRemoveBefore);

		Task IViewModelContainerPresenter.GoBackAsync(int count)
		{
			_stack.RemoveRange(Math.Max(1, _stack.Count - count), Math.Min(count, _stack.Count - 1));
			Post(Render);
			return Task.CompletedTask;
		}

		bool IViewModelContainerPresenter.IsMenuOverlayPresented() => false;
		void IViewModelContainerPresenter.OpenMenu() { }
		void IViewModelContainerPresenter.CloseMenu() { }
		void IViewModelContainerPresenter.ToggleMenu() { }
		void IViewModelContainerPresenter.Reset() { }

		bool IAlertPresenter.IsDisplayingAlert => Alert != null;

		Task IAlertPresenter.DisplayAlertAsync(string title, string message, string cancel, Action cancelAction) =>
			((IAlertPresenter)this).DisplayAlertAsync(title, message, null, null, cancel, cancelAction);

		Task IAlertPresenter.DisplayAlertAsync(string title, string message, string accept, Action acceptAction, string cancel, Action cancelAction)
		{
			Alert = accepted =>
			{
				Alert = null;
				Post(accepted ? acceptAction ?? (() => { }) : cancelAction ?? (() => { }));
			};
			return Task.CompletedTask;
		}

		Task IActionSheetPresenter.DisplayActionSheetAsync(string title, ActionSheetButton cancelButton, ActionSheetButton destructionButton, params ActionSheetButton[] additionalButtons)
		{
			ActionSheet = additionalButtons.Append(cancelButton).Select(b => b.Title).ToArray();
			return Task.CompletedTask;
		}

		/// <summary>The platform's answers about the app (version, platform) as text; nothing else.</summary>
		public class AppInfo : Silent
		{
			protected override object Invoke(MethodInfo targetMethod, object[] args) =>
				targetMethod.ReturnType == typeof(string) ? "1.0.0" : base.Invoke(targetMethod, args);
		}

		/// <summary>A page: the container of one view model.</summary>
		private sealed class Page : IViewModelContainer
		{
			public BaseViewModel CoreViewModel { get; set; }
			public bool IsOverlayVisible => false;
			public BaseViewModel CurrentOverlayViewModel => null;
			public void Dispose() { }
		}

		#endregion
	}
}
