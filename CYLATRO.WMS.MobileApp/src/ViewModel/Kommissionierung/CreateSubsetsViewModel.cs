/*
 * Shows the subsets entered for a cutting order and compares the total entered quantity with the
 * available stock quantity. It lets the user confirm, edit and delete subsets, and then finish.
 * All figures come from IAuftragZuschnittDomain and are rebuilt whenever one of its three events
 * fires. The in-progress and order-list events are subscribed on push and unsubscribed on pop, so
 * they stay active while another page covers this one. The input-list event is attached on every
 * appearance and detached on every disappearance. Done compares BestandsfaktorValue (cut piece
 * count times stock factor) with GesamtmengeValue (the sum of Menge over the inputs and the order
 * subsets). When the two differ it asks for confirmation before calling SetSubsetValues.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CYLATRO.MobileApp.Shared.Core;
using CYLATRO.MobileApp.Shared.Core.Model;
using CYLATRO.MobileApp.Shared.Core.ViewModel.Base;
using CYLATRO.WMS.MobileApp.Domain;
using CYLATRO.WMS.MobileApp.ViewModel.Base;

namespace CYLATRO.WMS.MobileApp.ViewModel.Kommissionierung
{
    public class CreateSubsetsViewModel : PageViewModel
    {
        private readonly IAuftragZuschnittDomain _domain;

        private string _instruction;
        private string _gesamtmenge;
        private string _bestandsfaktor;
        /// <summary>
        /// The numeric values are kept next to their display strings; the private properties below
        /// write both together.
        /// </summary>
        private decimal _gesamtmengeValue;
        private decimal _bestandsfaktorValue;
        private string _inputSubsetViewModelsTitle;
        private SubsetInputResultViewModel _selectedInputSubsetViewModel;
        private string _confirmSubsetButtonTitle;

        public CreateSubsetsViewModel(IAuftragZuschnittDomain domain, IPageViewModelParams parameters)
            : base(parameters)
        {
            _domain = domain ?? throw new ArgumentNullException(nameof(domain));

            Title = LocalizationProvider.Localize("CreateSubstes_Title");
            AuftragSubsetViewModelsTitle = LocalizationProvider.Localize("CreateSubstes_AuftragSubsets_Title");
            InputSubsetViewModelsTitle = LocalizationProvider.Localize("CreateSubstes_InputSubsets_Title");
            BestandsfaktorTitle = LocalizationProvider.Localize("CreateSubstes_Bestandsfaktor");
            GesamtmengeTitle = LocalizationProvider.Localize("CreateSubstes_Gesamtmenge");
            DoneButtonTitle = LocalizationProvider.Localize("CreateSubstes_DoneButton_Title");

            InputSubsetViewModels = new ObservableRangeCollection<SubsetInputResultViewModel>();
            AuftragSubsetViewModels = new ObservableRangeCollection<SubsetAuftragViewModel>();

            // The confirm command calls the domain directly and is enabled only while an order and
            // a subset dimension are both in progress.
            ConfirmSubsetCommand = CreateCommand(_domain.ConfirmSubsetInProgress, IsNextAuftagSet, nameof(ConfirmSubsetCommand));
            // Done is enabled only once InputIsFinished holds; the refresh methods re-evaluate it
            // after the data changes.
            DoneCommand = CreateCommand(Done, InputIsFinished, nameof(DoneCommand));
        }

        public string AuftragSubsetViewModelsTitle { get; }

        public string BestandsfaktorTitle { get; }

        public string GesamtmengeTitle { get; }

        public string DoneButtonTitle { get; }

        public ObservableRangeCollection<SubsetInputResultViewModel> InputSubsetViewModels { get; }

        public ObservableRangeCollection<SubsetAuftragViewModel> AuftragSubsetViewModels { get; }

        public RelayCommand ConfirmSubsetCommand { get; }

        public RelayCommand DoneCommand { get; }

        public string Instruction
        {
            get => _instruction;
            set => Set(ref _instruction, value);
        }

        public string InputSubsetViewModelsTitle
        {
            get => _inputSubsetViewModelsTitle;
            private set => Set(ref _inputSubsetViewModelsTitle, value);
        }

        public string Gesamtmenge
        {
            get => _gesamtmenge;
            private set => Set(ref _gesamtmenge, value);
        }

        public string Bestandsfaktor
        {
            get => _bestandsfaktor;
            private set => Set(ref _bestandsfaktor, value);
        }

        public string ConfirmSubsetButtonTitle
        {
            get => _confirmSubsetButtonTitle;
            private set => Set(ref _confirmSubsetButtonTitle, value);
        }

        public SubsetInputResultViewModel SelectedInputSubsetViewModel
        {
            get => _selectedInputSubsetViewModel;
            set
            {
                // The value is stored before SelectSubset runs, because SelectSubset and the sheet
                // actions read it back from the property.
                Set(ref _selectedInputSubsetViewModel, value);

                // Clearing the selection after a cancel, edit or delete passes null, so the action
                // sheet is not opened again.
                if (value != null)
                {
                    SelectSubset();
                }
            }
        }

        private decimal GesamtmengeValue
        {
            get => _gesamtmengeValue;
            set
            {
                _gesamtmengeValue = value;
                // G29 prints the decimal without trailing zeros, so 12.50m becomes "12.5", and the
                // culture chooses the decimal separator.
                Gesamtmenge = value.ToString("G29", LocalizationProvider.CultureInfo);
            }
        }

        private decimal BestandsfaktorValue
        {
            get => _bestandsfaktorValue;
            set
            {
                _bestandsfaktorValue = value;

                var zugeschnitts = _domain.ZugeschnitteneStuekzahl;
                // With no stock result yet the factor shown is 0. For example, 4 cut pieces with
                // factor 2.5 and value 10 display as "4 x 2.5 = 10".
                var factor = _domain.BestandServiceRequest.Result?.Factor ?? 0;

                var factorString = factor.ToString("G29", LocalizationProvider.CultureInfo);
                var valueString = value.ToString("G29", LocalizationProvider.CultureInfo);

                Bestandsfaktor = $"{zugeschnitts} x {factorString} = {valueString}";
            }
        }

        protected override void OnAppearing(bool isPushed)
        {
            base.OnAppearing(isPushed);

            // The instruction and the two longer-lived subscriptions are set up only on push, not
            // when a page on top of this one is closed.
            if (isPushed)
            {
                Instruction = LocalizationProvider.Localize("CreateSubstes_Instruction", _domain.SelectedSubsetNumber);

                SubsetInProgressIsChanged();
                AuftragListIsChanged();

                _domain.SubsetInProgressIsChanged += SubsetInProgressIsChanged;
                _domain.AuftragListChanged += AuftragListIsChanged;
            }

            // Runs on every appearance, so changes made on a page pushed from here show up after
            // returning.
            RefreshGesammtmenge();
            RefreshInputList();

            // Attached on every appearance and detached on every disappearance, so it is
            // subscribed once while the page is visible.
            _domain.SubsetInputListChanged += InputList_CollectionChanged;
        }

        protected override void OnDisappearing(bool isPopped)
        {
            base.OnDisappearing(isPopped);

            // These two handlers stay attached while another page covers this one and are removed
            // only when this page is popped.
            if (isPopped)
            {
                _domain.SubsetInProgressIsChanged -= SubsetInProgressIsChanged;
                _domain.AuftragListChanged -= AuftragListIsChanged;
            }

            _domain.SubsetInputListChanged -= InputList_CollectionChanged;
        }

        private void SubsetInProgressIsChanged()
        {
            ConfirmSubsetCommand.OnCanExecuteChanged();
            DoneCommand.OnCanExecuteChanged();

            // The button title embeds the domain's current subset in progress, so it is rebuilt
            // whenever that changes.
            ConfirmSubsetButtonTitle = LocalizationProvider.Localize("CreateSubstes_ConfirmSubsetButton_Title", _domain.SubsetInProgress);
        }

        private void AuftragListIsChanged()
        {
            RefreshGesammtmenge();
            RefreshAuftragList();
        }

        private void InputList_CollectionChanged()
        {
            RefreshGesammtmenge();
            RefreshInputList();
        }

        private void RefreshAuftragList()
        {
            var viewModels = new List<SubsetAuftragViewModel>();

            foreach (var subsetAuftrag in _domain.AuftragSubsetsServiceRequest.ResultList)
            {
                var viewModel = CreateViewModel<SubsetAuftragViewModel>(subsetAuftrag);

                viewModels.Add(viewModel);
            }

            AuftragSubsetViewModels.ReplaceRange(viewModels);

            // InputIsFinished reads AuftragSubsetViewModels, so Done must be re-evaluated after
            // the list is replaced.
            DoneCommand.OnCanExecuteChanged();
        }

        private void RefreshInputList()
        {
            var viewModels = new List<SubsetInputResultViewModel>();

            foreach (var subsetInput in _domain.SubsetInputList)
            {
                // Inputs with equal SubsetDimensionen are merged into the first row for them. For
                // example, inputs of 3 and 2 pieces with the same dimensions show as one row with
                // Stueckzahl 5.
                var existingViewModel = viewModels.FirstOrDefault(s => s.SubsetDimensionen == subsetInput.SubsetDimensionen);

                if (existingViewModel != null)
                {
                    existingViewModel.Stueckzahl += subsetInput.Stueckzahl;
                }
                else
                {
                    var viewModel = CreateViewModel<SubsetInputResultViewModel>(subsetInput);

                    viewModels.Add(viewModel);
                }
            }

            // The rebuilt rows replace the whole collection in one step.
            InputSubsetViewModels.ReplaceRange(viewModels);
        }

        private void RefreshGesammtmenge()
        {
            var zugeschnitteneStueckzahl = _domain.ZugeschnitteneStuekzahl;
            var bestandsfaktor = _domain.BestandServiceRequest.Result?.Factor;

            // The multiplication binds before ??, so the product is null when no stock result
            // exists and then falls back to 0. For example, 4 × 2.5 gives 10.
            BestandsfaktorValue = zugeschnitteneStueckzahl * bestandsfaktor ?? 0;

            // Empty lists add 0, so with no inputs and no order subsets the total is 0.
            GesamtmengeValue = _domain.SubsetInputList.Sum(i => i.Menge) + _domain.AuftragSubsetsServiceRequest.ResultList.Sum(i => i.Menge);
        }

        private void SelectSubset()
        {
            if (SelectedInputSubsetViewModel == null)
            {
                return;
            }

            // Cancel only clears the selection, while Edit and Delete act on the selected row
            // through the domain.
            ActionSheetService.DisplayActionSheet(
                LocalizationProvider.Localize("CreateSubstes_SelectSubsetAction_Title"),
                new ActionSheetButton(LocalizationProvider.Localize("CreateSubstes_SelectSubsetAction_CancelButton_Title"), () => SelectedInputSubsetViewModel = null),
                null,
                new ActionSheetButton(LocalizationProvider.Localize("CreateSubstes_SelectSubsetAction_EditButton_Title"), EditSubsetInput),
                new ActionSheetButton(LocalizationProvider.Localize("CreateSubstes_SelectSubsetAction_DeleteButton_Title"), DeleteSubset));
        }

        private void DeleteSubset()
        {
            // The row is passed to the domain by its SubsetDimensionen, the same key used to merge
            // rows in RefreshInputList.
            _domain.RemoveSubsetInput(SelectedInputSubsetViewModel.SubsetDimensionen);

            // Clearing the selection afterwards cannot reopen the sheet, because the setter skips
            // SelectSubset for null.
            SelectedInputSubsetViewModel = null;
        }

        private void EditSubsetInput()
        {
            _domain.EditSubsetInput(SelectedInputSubsetViewModel.SubsetDimensionen);

            SelectedInputSubsetViewModel = null;
        }

        private bool IsNextAuftagSet()
        {
            return _domain.AuftragInProgress != null && _domain.SubsetDimensionInProgress != null;
        }

        private bool InputIsFinished()
        {
            // True when at least one order subset exists and all of them are finished, or when an
            // order is in progress but no subset dimension is. With an empty order-subset list the
            // first branch is false.
            return (AuftragSubsetViewModels.Count > 0
                   && AuftragSubsetViewModels.All(i => i.IsFinished))
                   || (_domain.AuftragInProgress != null
                   && _domain.SubsetDimensionInProgress == null);
        }

        private void Done()
        {
            // Stock below the entered total: values are set only if the user accepts the alert.
            if (BestandsfaktorValue < GesamtmengeValue)
            {
                AlertService.DisplayAlert(
                    LocalizationProvider.Localize("CreateSubstes_BestandGreaterThenAlert_Title"),
                    LocalizationProvider.Localize("CreateSubstes_BestandGreaterThenAlert_Message"),
                    LocalizationProvider.Localize("CreateSubstes_BestandGreaterThenAlert_Accept"),
                    _domain.SetSubsetValues,
                    LocalizationProvider.Localize("CreateSubstes_BestandLowerThenAlert_Cancel"));
            }
            else if (BestandsfaktorValue > GesamtmengeValue)
            {
                // The shortfall is formatted for the message; for example, stock 10 against a
                // total of 8 reports 2.
                var menge = MengeFormatter.FormatMenge(BestandsfaktorValue - GesamtmengeValue);

                AlertService.DisplayAlert
                (
                    LocalizationProvider.Localize("CreateSubstes_BestandLowerThenAlert_Title"),
                    LocalizationProvider.Localize("CreateSubstes_BestandLowerThenAlert_Message", menge),
                    LocalizationProvider.Localize("CreateSubstes_BestandLowerThenAlert_Accept"),
                    _domain.SetSubsetValues,
                    LocalizationProvider.Localize("CreateSubstes_BestandGreaterThenAlert_Cancel")
                );
            }
            else
            {
                // Equal quantities need no confirmation, so the values are set at once.
                _domain.SetSubsetValues();
            }
        }
    }
}
