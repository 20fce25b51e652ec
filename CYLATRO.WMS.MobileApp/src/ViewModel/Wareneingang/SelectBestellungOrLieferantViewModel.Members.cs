/*
 * Exposes the open orders as a generic list view model pairing LieferantenBestellung models with
 * LieferantenBestellungViewModel items.
 */
using CYLATRO.MobileApp.Shared.Core;
using CYLATRO.MobileApp.Shared.Core.Service.Requests;
using CYLATRO.MobileApp.Shared.Core.ViewModel.Base;
using CYLATRO.MobileApp.Shared.Core.ViewModel.Components;
using CYLATRO.WMS.MobileApp.Domain;
using CYLATRO.WMS.MobileApp.Domain.Wareneingang;
using CYLATRO.WMS.MobileApp.Model.Bestellung;
using CYLATRO.WMS.MobileApp.Model.Lieferant;
using CYLATRO.WMS.MobileApp.ViewModel.Base;
using System;
using System.Collections.ObjectModel;
using System.Linq;
using BestellungOrLieferantDomainMode = CYLATRO.WMS.MobileApp.Domain.Wareneingang.BestellungOrLieferantDomainMode;

namespace CYLATRO.WMS.MobileApp.ViewModel.Wareneingang
{
	public partial class SelectBestellungOrLieferantViewModel
	{
		/// <summary>
		/// Unlike the get-only members elsewhere, this has a public setter, so any caller can
		/// replace the whole list view model. As an auto-property it raises no change notification
		/// when replaced.
		/// </summary>
		public ServiceRequestItemViewModelListViewModel<LieferantenBestellung, LieferantenBestellungViewModel> OffeneBestellungenViewModel { get; set; }
	}
}
