/*
 * Dashboard domain model whose select commands only raise events for a controller to handle.
 * NextDashboardWidgets is a queue of widgets that PlaceholderSelected takes from the front one by
 * one. Assigning a non-null SelectedDashboardWidget raises OnDashboardWidgetSelected.
 */
#nullable enable
using System;
using System.Collections.Generic;
using System.Linq;
using CYLATRO.MobileApp.Shared.Core.Domain;
using CYLATRO.WMS.MobileApp.Model;
using CYLATRO.WMS.MobileApp.Model.Dashboard;
using CYLATRO.WMS.MobileApp.Service;
using CYLATRO.WMS.MobileApp.ViewModel.Dashboard;

namespace CYLATRO.WMS.MobileApp.Domain
{
	public class Dashboard : DomainModel, IDashboardDomainModel
	{
		private Widget? _selectedDashboardWidget;

		public Dashboard()
		{
			NextDashboardWidgets = new List<Widget>();
		}

		#region Events

		public event Action? OnSettingsSelected;
		public event Action? OnFeedbackSelected;
		public event Action? OnWareneingangSelected;
		public event Action? OnDashboardWidgetSelected;
		
		public event Action? OnPlaceholderSelected;

		#endregion

		#region Properties

		public List<Widget> NextDashboardWidgets { get; }

		public Widget? SelectedDashboardWidget
		{
			get => _selectedDashboardWidget;
			set
			{
				// The event fires after Set, and only for a non-null value.
				Set(ref _selectedDashboardWidget, value);

				if (_selectedDashboardWidget != null)
				{
					OnDashboardWidgetSelected?.Invoke();
				}
			}
		}

		#endregion

		#region Commands

		public void SelectSettings()
		{
			OnSettingsSelected?.Invoke();
		}

		public void SelectFeedback()
		{
			OnFeedbackSelected?.Invoke();
		}

		public void SelectWareneingang()
		{
			OnWareneingangSelected?.Invoke();
		}

		/// <summary>
		/// OnPlaceholderSelected is raised before the next widget is taken. For example, a queue
		/// [A, B] selects A and leaves [B]; an empty queue sets the selection to null and raises no
		/// widget event.
		/// </summary>
		public void PlaceholderSelected()
		{
			OnPlaceholderSelected?.Invoke();

			var nextWidget = NextDashboardWidgets.FirstOrDefault();
			if (nextWidget != null)
			{
				NextDashboardWidgets.RemoveAt(0);
			}
			SelectedDashboardWidget = nextWidget;
		}

		#endregion
	}
}
