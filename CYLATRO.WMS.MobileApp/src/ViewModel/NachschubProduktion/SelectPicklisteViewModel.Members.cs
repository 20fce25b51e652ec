/*
 * Holds the NachschubProduktion domain object, a request for one Pickliste, and a list of
 * NachschubSearchResult items loaded by IGetNachschubProduktionPicklistenServiceRequest.
 */
using CYLATRO.MobileApp.Shared.Core;
using CYLATRO.MobileApp.Shared.Core.Data.Exceptions;
using CYLATRO.WMS.MobileApp.Domain.NachschubProduktion;
using CYLATRO.WMS.MobileApp.Model.Picklisten.Nachschub;
using CYLATRO.WMS.MobileApp.Service.Requests.NachschubProduktion;
using CYLATRO.WMS.MobileApp.ViewModel.Base;
using CYLATRO.WMS.MobileApp.ViewModel.Components;
using System;

namespace CYLATRO.WMS.MobileApp.ViewModel.NachschubProduktion
{
	public partial class SelectPicklisteViewModel
	{
		public INachschubProduktion NachschubProduktion { get; }

		/// <summary>
		/// This is a separate request type from the one behind SearchResultViewModel: the singular
		/// IGetNachschubProduktionPicklisteServiceRequest, not the plural list request.
		/// </summary>
		public IGetNachschubProduktionPicklisteServiceRequest GetPicklistePicklisteServiceRequest { get; }

		public ServiceListRequestListViewModel<NachschubSearchResult, NachschubSearchResultViewModel, IGetNachschubProduktionPicklistenServiceRequest> SearchResultViewModel { get; }
	}
}
