/*
 * Holds the NachschubProduktion domain object and a list of BoxForNachschubProduktion items, shown
 * through BoxViewModel and loaded by IGetBoxenForNachschubProduktionServiceRequest. Both are
 * get-only and are set once when the view model is built.
 */
using CYLATRO.MobileApp.Shared.Core;
using CYLATRO.MobileApp.Shared.Core.Data.Exceptions;
using CYLATRO.MobileApp.Shared.Core.Service.Requests;
using CYLATRO.WMS.MobileApp.Domain.NachschubProduktion;
using CYLATRO.WMS.MobileApp.Model.Picklisten.Nachschub;
using CYLATRO.WMS.MobileApp.Service.Requests.NachschubProduktion;
using CYLATRO.WMS.MobileApp.ViewModel.Base;
using CYLATRO.WMS.MobileApp.ViewModel.Components;
using System;
using System.Linq;

namespace CYLATRO.WMS.MobileApp.ViewModel.NachschubProduktion
{
	public partial class SelectBoxViewModel
	{
		public INachschubProduktion NachschubProduktion { get; }

		public ServiceListRequestListViewModel<BoxForNachschubProduktion, BoxViewModel, IGetBoxenForNachschubProduktionServiceRequest> BoxenViewModel { get; }
	}
}
