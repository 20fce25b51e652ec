/*
 * Holds the state for choosing a Pickliste: the request that loads them and two list view models
 * of PicklisteViewModel items, a default one and one for a different user. It also holds
 * PicklistenModes, a list of list view models of that same type, and the index of the selected
 * list view.
 */
using System;
using System.Collections.Generic;
using CYLATRO.MobileApp.Shared.Core;
using CYLATRO.MobileApp.Shared.Core.Service.Requests;
using CYLATRO.MobileApp.Shared.Core.ViewModel.Components;
using CYLATRO.WMS.MobileApp.Model;
using CYLATRO.WMS.MobileApp.Model.Picklisten;
using CYLATRO.WMS.MobileApp.ViewModel.Base;

namespace CYLATRO.WMS.MobileApp.ViewModel.Kommissionierung
{
	public abstract partial class SelectPicklisteViewModel
	{
		private readonly IServiceListRequest<Pickliste> _getPicklistenPicklistenServiceRequest;

		private int _selectedListViewIndex;

		public ServiceRequestItemViewModelListViewModel<Pickliste, PicklisteViewModel> DefaultPicklistenViewModel { get; }

		public ServiceRequestItemViewModelListViewModel<Pickliste, PicklisteViewModel> DifferentUserPicklistenViewModel { get; }

		/// <summary>
		/// Its element type matches DefaultPicklistenViewModel and
		/// DifferentUserPicklistenViewModel, so either of them can be an entry.
		/// </summary>
		public List<ServiceRequestItemViewModelListViewModel<Pickliste, PicklisteViewModel>> PicklistenModes { get; }
	}
}
