/*
 * Shows one BoxenFuellenGroup as a collapsible list header with one BoxItemViewModel per item. The
 * constructor computes the done state, the child rows, the formatted quantities and the localized
 * header and detail texts, and the private updaters are not called again afterwards. IsDone is
 * derived from the group's MengePickwagen and drives Collapsed. BoxPlatzInfoCommand builds a small
 * BoxPlatz from the group's key and name and passes it to the application controller.
 */
using CYLATRO.MobileApp.Shared.Core.Localization;
using CYLATRO.MobileApp.Shared.Core.Properties;
using CYLATRO.MobileApp.Shared.Core.ViewModel.Base;
using CYLATRO.WMS.MobileApp.Core;
using CYLATRO.WMS.MobileApp.Model.Picklisten;
using CYLATRO.WMS.MobileApp.ViewModel.Base;
using System;
using System.Collections.Generic;
using IBaseViewModelParams = CYLATRO.WMS.MobileApp.ViewModel.Base.IBaseViewModelParams;

namespace CYLATRO.WMS.MobileApp.ViewModel.BoxenFuellen
{
    public class BoxGroupViewModel : ListGroupHeaderViewModel<BoxItemViewModel>
    {
        private readonly IMengeFormatter _mengeFormatter;
        private readonly IApplicationController _applicationController;
        private bool _isDone;

        public BoxGroupViewModel(
            IBaseViewModelParams parameters,
            [NotNull] BoxenFuellenGroup boxenFuellenGroup,
            [NotNull] IMengeFormatter mengeFormatter,
            [NotNull] IApplicationController applicationController)
            : base(parameters)
        {
            _mengeFormatter = mengeFormatter ?? throw new ArgumentNullException(nameof(mengeFormatter));
            BoxenFuellenGroup = boxenFuellenGroup ?? throw new ArgumentNullException(nameof(boxenFuellenGroup));
            _applicationController = applicationController ?? throw new ArgumentNullException(nameof(applicationController));

            // The command is created before the updaters run, so it exists even if a later updater
            // throws.
            BoxPlatzInfoCommand = CreateCommand(ShowBoxPlatzInformationen, nameof(BoxPlatzInfoCommand));
            
            // UpdateDone runs first. With MengePickwagen 0, IsDone turns true and the group starts
            // collapsed. With 3 it stays false and Collapsed keeps the base default.
            UpdateDone();
            UpdateItems();
            UpdateMengen();
            UpdateText();
            UpdateDetailText();
        }

        public BoxenFuellenGroup BoxenFuellenGroup { get; }
        public string Text { get; private set; }
        public string DetailText { get; private set; }
        public string MengePickwagen { get; private set; }
        public string MengeBox { get; private set; }

        public RelayCommand BoxPlatzInfoCommand { get; }
        public bool IsDone
        { 
            get => _isDone;
            private set 
            {
                // Collapsed is written only when Set reports a real change, so assigning the same
                // value again leaves a manual expand or collapse alone.
                if (Set(ref _isDone, value))
                {
                    Collapsed = value;
                }
            }
        }

        /// <summary>
        /// Builds a fresh list and hands the whole set to SetItems. A null Items gives an empty
        /// group instead of an exception.
        /// </summary>
        public override void UpdateItems()
        {
            var items = new List<BoxItemViewModel>();

            if (BoxenFuellenGroup.Items != null)
            {
                foreach (var item in BoxenFuellenGroup.Items)
                {
                    // Each row gets its view model through CreateViewModel, with the model item as
                    // argument.
                    var viewModel = CreateViewModel<BoxItemViewModel>(item);
                    items.Add(viewModel);
                }
            }

            SetItems(items);
        }

        private void UpdateText()
        {
            Text = LocalizationProvider.Localize("BoxenFuellen_BoxenGroup_Box", BoxenFuellenGroup.BoxPlatzName);
        }

        private void UpdateDetailText()
        {
            DetailText = LocalizationProvider.Localize("BoxenFuellen_BoxenGroup_Bestellung", BoxenFuellenGroup.BestellNr);
        }

        private void UpdateMengen()
        {
            MengePickwagen = _mengeFormatter.FormatMenge(BoxenFuellenGroup.MengePickwagen);
            MengeBox = _mengeFormatter.FormatMenge(BoxenFuellenGroup.MengeBox);
        }

        private void ShowBoxPlatzInformationen()
        {
            // Only Key and BoxPlatzId are filled, and BoxPlatzId takes the group's BoxPlatzName.
            var boxPlatz = new Model.BoxPlatz.BoxPlatz() 
            { 
                Key = BoxenFuellenGroup.BoxPlatzKey,
                BoxPlatzId = BoxenFuellenGroup.BoxPlatzName
            };
            _applicationController.ShowBoxPlatzInformationen(boxPlatz);
        }

        private void UpdateDone()
        {
            // Zero or negative counts as done, so an overbooked -1 also collapses the group.
            IsDone = BoxenFuellenGroup.MengePickwagen <= 0;
        }
    }
}
