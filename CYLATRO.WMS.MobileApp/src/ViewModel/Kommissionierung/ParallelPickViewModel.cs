/*
 * Drives the popup that sets where the pick run on a pick list begins: at a chosen storage place
 * of the list, or in backwards order. In a WMS warehouse, appearing loads the places for the
 * domain's pick list and shows only those with nothing picked yet. Selecting a place and switching
 * on backwards pick rule each other out, and confirmation is possible only once one of them is
 * chosen. Confirming writes the choice into the domain's sort options, reloads the pick list and
 * closes the popup.
 */
namespace CYLATRO.WMS.MobileApp.ViewModel.Kommissionierung
{
    using System;
    using System.Linq;
    using CYLATRO.MobileApp.Shared.Core.ViewModel.Base;
    using CYLATRO.WMS.MobileApp.Domain;
    using CYLATRO.WMS.MobileApp.Model.Picklisten;
    using CYLATRO.WMS.MobileApp.Service.Requests.Kommissionierung;
    using CYLATRO.WMS.MobileApp.Utils;
    using CYLATRO.WMS.MobileApp.ViewModel.Base;
    using CYLATRO.WMS.MobileApp.ViewModel.Components;

    public class ParallelPickViewModel : PageViewModel, IPopupViewModel
    {
        private readonly IPickDomain _domain;

        private bool _isBackwardsPickActive;

        public ParallelPickViewModel(IPageViewModelParams parameters, IPickDomain domain)
            : base(parameters)
        {
            this._domain = domain ?? throw new ArgumentNullException(nameof(domain));

            this.Title = this.LocalizationProvider.Localize("ParallelPick_Title");
            this.Instruction = this.LocalizationProvider.Localize("ParallelPick_Instruction");
            this.BackwardsPickTitle = this.LocalizationProvider.Localize("ParallelPick_BackwardsPick_Title");
            this.ConfirmationButtonTitle = this.LocalizationProvider.Localize("ParallelPick_ConfirmationButton_Title");
            this.CancelButtonTitle = this.LocalizationProvider.Localize("ParallelPick_CancelButton_Title");

            // List sub view model that loads PicklistenPosPlaetze through its service request,
            // wrapping each in a PicklistenPosPlaetzeViewModel that carries the IsSelected flag.
            this.WarenLagerPlaetze = this.CreateSubViewModel<ServiceListRequestListViewModel<PicklistenPosPlaetze, PicklistenPosPlaetzeViewModel, IGetPicklistenPosPlaetzeServiceRequest>>();

            this.SelectItemCommand = this.CreateCommand(this.SelectItem, nameof(this.SelectItemCommand));
            this.ConfirmationCommand = this.CreateCommand(this.Confirmation, this.CanConfirm, nameof(this.ConfirmationCommand));
            this.CancelCommand = this.CreateCommand(this.Cancel, nameof(this.CancelCommand));
        }

        public string Instruction { get; set; }

        public string BackwardsPickTitle { get; set; }

        public string ConfirmationButtonTitle { get; }

        public string CancelButtonTitle { get; }

        public ServiceListRequestListViewModel<PicklistenPosPlaetze, PicklistenPosPlaetzeViewModel, IGetPicklistenPosPlaetzeServiceRequest> WarenLagerPlaetze { get; }

        public RelayCommand SelectItemCommand { get; }

        public RelayCommand ConfirmationCommand { get; }

        public RelayCommand CancelCommand { get; }

        public bool IsBackwardsPickActive
        {
            get => this._isBackwardsPickActive;

            set
            {
                if (this.Set(ref this._isBackwardsPickActive, value))
                {
                    // Turning backwards pick on clears any selected place; turning it off selects
                    // nothing, so confirmation stays disabled until a place is chosen.
                    if (this._isBackwardsPickActive)
                    {
                        foreach (var item in this.WarenLagerPlaetze.FilteredItems)
                        {
                            item.IsSelected = false;
                        }
                    }

                    this.ConfirmationCommand.OnCanExecuteChanged();
                }
            }
        }

        protected override void OnAppearing(bool isPushed)
        {
            base.OnAppearing(isPushed);

            // Outside a WMS warehouse the list is not loaded here, so only backwards pick can
            // enable confirmation.
            if (this.IsWmsLager)
            {
                // Keeps only the places whose PickedMenge MengenUtils.IsZero accepts.
                this.WarenLagerPlaetze.ItemFilter = p => MengenUtils.IsZero(p.DefinedModel.PickedMenge);
                this.WarenLagerPlaetze.ServiceListRequest.PicklisteId = this._domain.PickDaten.PicklisteKey;
                this.WarenLagerPlaetze.Refresh();
            }
        }

        private void SelectItem(object obj)
        {
            // Single selection: every item is cleared first, then the tapped item is marked and
            // backwards pick is switched off; an argument that is not an item just clears the
            // selection.
            foreach (var item in this.WarenLagerPlaetze.FilteredItems)
            {
                item.IsSelected = false;
            }

            if (obj is PicklistenPosPlaetzeViewModel itemViewModel)
            {
                itemViewModel.IsSelected = true;
                this.IsBackwardsPickActive = false;
            }

            this.ConfirmationCommand.OnCanExecuteChanged();
        }

        private bool CanConfirm()
        {
            if (this.IsBackwardsPickActive)
            {
                return true;
            }

            return this.WarenLagerPlaetze.FilteredItems.Any(p => p.IsSelected);
        }

        private void Confirmation()
        {
            this._domain.SortOptions.IsBackwardsPickActive = this.IsBackwardsPickActive;
            // With backwards pick no place is selected, so the start key falls back to 0.
            this._domain.SortOptions.StartWarenLagerPlatzKey = this.WarenLagerPlaetze.FilteredItems.FirstOrDefault(p => p.IsSelected)?.DefinedModel.Key ?? 0;

            // Sort options are written before the reload so that the reload uses the new start
            // place and order.
            this._domain.ReloadPickliste();
            this.PopupNavigationService.ClosePopup();
        }

        private void Cancel()
        {
            this.PopupNavigationService.ClosePopup();
        }
    }
}
