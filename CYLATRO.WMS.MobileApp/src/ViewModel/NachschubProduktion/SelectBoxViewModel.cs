/*
 * Chooses a box for the current replenishment pick list. Boxes are loaded for the pick list key,
 * and the list is filtered to those that NachschubProduktion counts as belonging to the selected
 * area. A box is picked by tapping it or by typing its BoxPlatzId, and the result goes to
 * NachschubProduktion.SelectedBox. An empty filtered list after a successful load, or a
 * NotFoundException, ends the step with an info message and navigates back.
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
	public partial class SelectBoxViewModel : SearchPageViewModel
	{
		public SelectBoxViewModel(IPageViewModelParams parameters, IApplicationInfo applicationInfo, INachschubProduktion nachschubProduktion)
			: base(parameters, applicationInfo)
		{
			this.NachschubProduktion = nachschubProduktion
				?? throw new ArgumentNullException(nameof(nachschubProduktion));

			Title = base.LocalizationProvider.Localize("NachschubProduktion_SelectBox_Title");
			Instruction = base.LocalizationProvider.Localize("NachschubProduktion_SelectBox_Instruction");
			PlaceholderText = base.LocalizationProvider.Localize("NachschubProduktion_SelectBox_BoxTitle");
			SubmitButtonText = base.LocalizationProvider.Localize("NachschubProduktion_SelectBox_SubmitButtonTitle");

			this.BoxenViewModel = CreateSubViewModel<ServiceListRequestListViewModel<
				BoxForNachschubProduktion, BoxViewModel, IGetBoxenForNachschubProduktionServiceRequest>>(null);
		}

		protected override void OnAppearing(bool isPushed)
		{
			base.OnAppearing(isPushed);

			// The key and the filter are set on every appearance, so they follow the current pick
			// list and the currently selected area.
			this.BoxenViewModel.ServiceListRequest.Key = this.NachschubProduktion.Pickliste.Key;
			this.BoxenViewModel.ItemFilter = (model) =>
			{
				return this.NachschubProduktion.ContainsToSelectedBereich(model.DefinedModel);
			};

			this.BoxenViewModel.ServiceListRequest.OnSucceeded += this.Boxen_OnSucceeded;
			this.BoxenViewModel.ServiceListRequest.OnThrewException += this.Boxen_OnThrewException;
			this.BoxenViewModel.OnSelectedItemChanged += this.Boxen_OnSelectedItemChanged;

			// Refresh runs after all three handlers are attached, so the success, failure and
			// selection paths are all covered.
			this.BoxenViewModel.Refresh();
		}

		protected override void OnDisappearing(bool isPopped)
		{
			base.OnDisappearing(isPopped);

			this.BoxenViewModel.Cancel();
			this.BoxenViewModel.ServiceListRequest.OnSucceeded -= this.Boxen_OnSucceeded;
			this.BoxenViewModel.ServiceListRequest.OnThrewException -= this.Boxen_OnThrewException;
			this.BoxenViewModel.OnSelectedItemChanged -= this.Boxen_OnSelectedItemChanged;
		}

		protected override void SubmitSearchText(string text)
		{
			// This searches the unfiltered ResultList, so the area filter does not apply to typed
			// ids; the first box whose BoxPlatzId equals the text exactly is chosen.
			BoxForNachschubProduktion selectedBox = this.BoxenViewModel.ServiceListRequest.ResultList
				.FirstOrDefault(b =>
					b.BoxPlatzId == text
				);

			// An unknown id shows a warning and keeps the previous SelectedBox.
			if (selectedBox == null)
			{
				base.TextBroadcastService.Broadcast(
					TextBroadcastType.Warning,
					base.LocalizationProvider.Localize("NachschubProduktion_SelectBox_BoxNotFound")
				);
				return;
			}

			this.NachschubProduktion.SelectedBox = selectedBox;
		}

		private void Boxen_OnSucceeded()
		{
			// For example, if the load returns five boxes and none belongs to the selected area,
			// FilteredItems is empty and the step ends.
			if (this.BoxenViewModel.FilteredItems.Count == 0)
			{
				AllBoxenFinished();
			}
		}

		private void Boxen_OnThrewException(Exception exception)
		{
			// The type is compared exactly; other exceptions, including subclasses of
			// NotFoundException, go to the general handler.
			if (exception.GetType() == typeof(NotFoundException))
			{
				AllBoxenFinished();
			}
			else
			{
				base.ExceptionHandler.HandleException(exception);
			}
		}

		/// <summary>
		/// Shared end path for "no boxes left", used both after a successful but empty load and
		/// after a NotFoundException.
		/// </summary>
		private void AllBoxenFinished()
		{
			base.TextBroadcastService.Broadcast(
				TextBroadcastType.Info,
				base.LocalizationProvider.Localize("NachschubProduktion_SelectBox_Finished")
			);
			base.NavigationService.GoBack(1, false);
		}

		private void Boxen_OnSelectedItemChanged(BoxViewModel obj)
		{
			// Deselecting passes null, which also clears SelectedBox.
			this.NachschubProduktion.SelectedBox = obj?.DefinedModel;
		}
	}
}
