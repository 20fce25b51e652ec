/*
 * Holds the state of the Bereich selection for NachschubProduktion: the domain object and a list
 * of BereichForNachschubProduktion items. The list is shown through BereichViewModel and loaded by
 * IGetBereicheForNachschubProduktionServiceRequest. A formatter for NachschubBereichType and a
 * command with its title for skipping the Bereich filter complete the state.
 */
using CYLATRO.MobileApp.Shared.Core.ViewModel.Base;
using CYLATRO.MobileApp.Shared.Core;
using CYLATRO.MobileApp.Shared.Core.Data.Exceptions;
using CYLATRO.MobileApp.Shared.Core.Service.Requests;
using CYLATRO.WMS.MobileApp.Domain.NachschubProduktion;
using CYLATRO.WMS.MobileApp.Model.Picklisten.Nachschub;
using CYLATRO.WMS.MobileApp.Service.Requests.NachschubProduktion;
using CYLATRO.WMS.MobileApp.ViewModel.Base;
using CYLATRO.WMS.MobileApp.ViewModel.Base.Formatter;
using CYLATRO.WMS.MobileApp.ViewModel.Components;
using System;
using System.Collections.Generic;
using System.Linq;

namespace CYLATRO.WMS.MobileApp.ViewModel.NachschubProduktion
{
	public partial class SelectBereichViewModel
	{
		/// <summary>
		/// An IEnumFormatter&lt;NachschubBereichType&gt;, as declared in this document; it is
		/// readonly, so it is set once.
		/// </summary>
		private readonly INachschubBereichTypeFormatter _bereichTypeFormatter;

		public INachschubProduktion NachschubProduktion { get; }

		public ServiceListRequestListViewModel<BereichForNachschubProduktion, BereichViewModel, IGetBereicheForNachschubProduktionServiceRequest> BereichViewModel { get; }

		public string SkipBereichFilterTitle { get; }

		/// <summary>
		/// Comes paired with SkipBereichFilterTitle, which is its button text.
		/// </summary>
		public RelayCommand SkipBereichCommand { get; }
	}
}
