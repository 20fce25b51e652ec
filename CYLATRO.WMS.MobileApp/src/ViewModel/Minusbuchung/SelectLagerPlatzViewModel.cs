/*
 * First step of a minus booking: the user scans or enters a storage place, and a successful lookup
 * stores the result on the shared IMinusbuchung. SelectArtikelViewModel reads that LagerPlatz in
 * its constructor to set PlatzId. So this step has to succeed before that view model is built. A
 * "not found" result becomes a localized scan error, and any other failure goes to the
 * ExceptionHandler.
 */
using CYLATRO.MobileApp.Shared.Core;
using CYLATRO.MobileApp.Shared.Core.Data.Exceptions;
using CYLATRO.WMS.MobileApp.Domain.Minusbuchung;
using CYLATRO.WMS.MobileApp.Service.Requests;
using CYLATRO.WMS.MobileApp.ViewModel.Base;
using CYLATRO.WMS.MobileApp.ViewModel.Generic;
using System;

namespace CYLATRO.WMS.MobileApp.ViewModel.Minusbuchung
{
	public class SelectLagerPlatzViewModel : Generic.SelectLagerPlatzViewModel
	{
		public IMinusbuchung Minusbuchung { get; }

		/// <summary>
		/// The last two base arguments are passed as null.
		/// </summary>
		public SelectLagerPlatzViewModel(IPageViewModelParams parameters, ILagerPlatzMitBestandServiceRequest selectLagerPlatz, IMinusbuchung minusbuchung) :
			base(parameters, selectLagerPlatz, null, null)
		{
			Minusbuchung = minusbuchung ?? throw new ArgumentNullException(nameof(minusbuchung));

			Title = LocalizationProvider.Localize("Minusbuchung_SelectLagerPlatz_Title");
			LagerPlatzTitle = LocalizationProvider.Localize("Minusbuchung_SelectLagerPlatz_LagerPlatz");
			SubmitButtonText = LocalizationProvider.Localize("Minusbuchung_SelectLagerPlatz_Submit_Button_Title");
		}

		protected override void LagerPlatz_OnSucceeded()
		{
			// This assignment is the only link from this screen to the article selection that
			// follows.
			Minusbuchung.LagerPlatz = LagerPlatzServiceRequest.Result;
		}

		protected override void LagerPlatz_OnThrewException(Exception e)
		{
			// Only the exact type NotFoundException counts; derived exception types fall through
			// to HandleException.
			if (e.GetType() == typeof(NotFoundException))
			{
				var message = LocalizationProvider.Localize("Minusbuchung_SelectLagerPlatz_LagerPlatzNotFound");
				TextBroadcastService.Broadcast(TextBroadcastType.SCAN_ERROR, message);
				return;
			}

			ExceptionHandler.HandleException(e);
		}
	}
}
