/*
 * Process controller for the dashboard. It creates the Dashboard domain model, shows the dashboard
 * page, and turns the dashboard's settings, feedback and Wareneingang events into
 * OnTargetSelected. A selected widget opens a popup for choosing its position over the same
 * dashboard. Selecting a placeholder refreshes the dashboard view and closes that popup.
 */
using System;
using CYLATRO.WMS.MobileApp.Model.Dashboard;
using CYLATRO.WMS.MobileApp.ViewModel.Dashboard;
#nullable enable
namespace CYLATRO.WMS.MobileApp.Domain
{
	public class DashboardController : ProcessController
	{
		public DashboardController(IProcessControllerParams parameters) : base(parameters)
		{
		}

		/// <summary>
		/// Assigned in Start; OnPlaceholderSelected calls RefreshView on it.
		/// </summary>
		private DashboardViewModel? _dashboardViewModel;

		#region Properties & Events

		public Dashboard? CurrentDashboard { get; private set; }
		public event Action<TargetSelection>? OnTargetSelected;

		#endregion

		public override void Start()
		{
			// base.Start runs first, and the view model is then built from whatever
			// CurrentDashboard holds at that point.
			base.Start();

			_dashboardViewModel = ViewModelFactory.CreateViewModel<DashboardViewModel>(CurrentDashboard);
			NavigateTo(Core.PageKeys.Dashboard, _dashboardViewModel);
		}

		protected override void CreateDomainModel()
		{
			CurrentDashboard = DomainModelFactory.CreateDomainModel<Dashboard>();
		}

		protected override void DestroyDomainModel()
		{
			// The model is disposed and cleared so that event registration and the handlers cannot
			// reach a discarded instance.
			CurrentDashboard?.Dispose();
			CurrentDashboard = null;
		}

		protected override void RegisterEvents()
		{
			if (CurrentDashboard != null)
			{
				CurrentDashboard.OnSettingsSelected += CurrentDashboard_OnSettingsSelected;
				CurrentDashboard.OnFeedbackSelected += CurrentDashboard_OnFeedbackSelected;
				CurrentDashboard.OnWareneingangSelected += CurrentDashboard_OnWareneingangSelected;
				CurrentDashboard.OnDashboardWidgetSelected += OnDashboardWidgetSelected;
				CurrentDashboard.OnPlaceholderSelected += OnPlaceholderSelected;
			}
		}

		protected override void UnRegisterEvents()
		{
			// Each handler added in RegisterEvents is removed here; nothing happens while
			// CurrentDashboard is null.
			if (CurrentDashboard != null)
			{
				CurrentDashboard.OnFeedbackSelected -= CurrentDashboard_OnFeedbackSelected;
				CurrentDashboard.OnSettingsSelected -= CurrentDashboard_OnSettingsSelected;
				CurrentDashboard.OnWareneingangSelected -= CurrentDashboard_OnWareneingangSelected;
				CurrentDashboard.OnDashboardWidgetSelected -= OnDashboardWidgetSelected;
				CurrentDashboard.OnPlaceholderSelected -= OnPlaceholderSelected;
			}
		}

		#region Domain Events

		private void CurrentDashboard_OnSettingsSelected()
		{
			OnTargetSelected?.Invoke(TargetSelection.Settings);
		}

		private void CurrentDashboard_OnFeedbackSelected()
		{
			OnTargetSelected?.Invoke(TargetSelection.Feedback);
		}

		private void CurrentDashboard_OnWareneingangSelected()
		{
			OnTargetSelected?.Invoke(TargetSelection.Wareneingang);
		}

		private void OnDashboardWidgetSelected()
		{
			// The popup's view model wraps the same dashboard instance, so its selection state is
			// shared with the dashboard page.
			var viewModel = ViewModelFactory.CreateViewModel<SelectDashboardWidgetPositionViewModel>(CurrentDashboard);
			PopupNavigationService.DisplayPopup(Core.PageKeys.SelectDashboardWidgetPosition, viewModel);
		}

		private void OnPlaceholderSelected()
		{
			// Dashboard.PlaceholderSelected raises this event before it selects the next queued
			// widget, so the view refreshes and the current popup closes before the next widget's
			// popup opens.
			_dashboardViewModel!.RefreshView?.Invoke();
			PopupNavigationService.ClosePopup();
		}

		#endregion

		#region Subtypes

		public enum TargetSelection
		{
			Settings,
			Plusbuchung,
			Wareneingang,
			Feedback
		}

		#endregion
	}
}
