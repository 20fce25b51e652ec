using System;
using CYLATRO.MobileApp.Shared.Core.Data.Exceptions;
using CYLATRO.WMS.MobileApp.Core;
using CYLATRO.WMS.MobileApp.Model.WarenBuchung;
using CYLATRO.WMS.MobileApp.ViewModel.Generic;

namespace CYLATRO.WMS.MobileApp.Domain
{
	/// <summary>
	/// Base of the controllers that book goods onto a place. A booking the server refuses because of
	/// the MHD/charge mix on the place shows the places holding that MHD/charge; where it is only a
	/// hint the user may post the booking anyway.
	/// </summary>
	public abstract class InboundPostProcessController : BuchungProcessController
	{
		protected InboundPostProcessController(IProcessControllerParams parameters) : base(parameters)
		{
		}

		/// <summary>
		/// The article of the booking the warning belongs to; null when it is not known.
		/// </summary>
		protected abstract WarenBuchungArtikelInfoWithArtikelKey GetArtikelInfo(int index = 0);

		/// <summary>
		/// Sends the refused booking again with warnings ignored.
		/// </summary>
		protected abstract void PostAnyway();

		/// <summary>
		/// "MhdChargeExist" (the MHD/charge is already on another place) is a hint that may be
		/// confirmed; "OtherMhdChargeExist" (another MHD/charge is on the place) can only be
		/// cancelled. Every other exception goes to the exception handler.
		/// </summary>
		protected void HandleException(Exception exception)
		{
			if (exception is ForbiddenContentException exception403
				&& (exception403.Index == "MhdChargeExist" || exception403.Index == "OtherMhdChargeExist"))
			{
				var viewModel = ViewModelFactory.CreateViewModel<SelectLagerPlatzSameMhdChargeViewModel>(null);
				viewModel.Instruction = exception403.Message;
				viewModel.PostAnywayAction = PostAnyway;
				viewModel.SetArtikel(GetArtikelInfo(), exception403.Index == "OtherMhdChargeExist");
				PopupNavigationService.DisplayPopup(PageKeys.SelectLagerPlatzSameMhdCharge, viewModel);
				return;
			}

			ExceptionHandler.HandleException(exception);
		}
	}
}
