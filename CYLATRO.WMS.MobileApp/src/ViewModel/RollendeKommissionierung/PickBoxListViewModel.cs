/*
 * Lists the boxes of the current pick position in the rolling-picking flow. UpdatePositions
 * rebuilds the list from the domain's current position and sets ContainsBoxen to match. Selecting
 * a box opens its box place details through the application controller.
 */
using System;
using System.Collections.Generic;
using CYLATRO.MobileApp.Shared.Core.Model;
using CYLATRO.WMS.MobileApp.Core;
using CYLATRO.WMS.MobileApp.Domain;
using CYLATRO.WMS.MobileApp.Domain.RollendeKommissionierung;
using CYLATRO.WMS.MobileApp.Localization;
using CYLATRO.WMS.MobileApp.ViewModel.Base;

namespace CYLATRO.WMS.MobileApp.ViewModel.RollendeKommissionierung
{
    /// <summary>
    /// ViewModelt für eine Auflistung von Boxen
    /// </summary>
    public class PickBoxListViewModel : BaseViewModel
    {
        #region Felder

        private readonly IRollendeKommissionierung _pickDomain;
        private readonly IApplicationController _applicationController;
        private PickBoxViewModel _selectedBox;
        private bool _containsBoxen = false;

        #endregion Felder

        public PickBoxListViewModel(
            IBaseViewModelParams parameters,
            IRollendeKommissionierung pickDomain,
            IApplicationController applicationController)
            : base(parameters)
        {
            _pickDomain = pickDomain ?? throw new ArgumentNullException(nameof(pickDomain));
            _applicationController = applicationController ?? throw new ArgumentNullException(nameof(applicationController));

            // Built once from the article number of the current pick position. With no position or
            // no article, the argument is null, and later position changes do not update it.
            Title = LocalizationProvider.Localize("RollendeKommissionierung_PickBoxListView_Title", pickDomain.CurrendPickPos?.Artikel?.Nummer);

            Boxen = new ObservableRangeCollection<PickBoxViewModel>();
        }

        public string Title { get; }

        public ObservableRangeCollection<PickBoxViewModel> Boxen { get; }

        public bool ContainsBoxen
        {
            get => _containsBoxen;
            set => this.Set(ref _containsBoxen, value);
        }

        public PickBoxViewModel SelectedBox
        {
            get => _selectedBox;
            set
            {
                // Acts only when Set reports a change, so selecting the same box again opens
                // nothing. Clearing the selection with null is stored but opens nothing.
                if (this.Set(ref _selectedBox, value))
                {
                    if (value is null)
                    {
                        return;
                    }

                    _applicationController.ShowBoxPlatzInformationen(value.DefinedModel);
                }
            }
        }

        #region Methoden

        public void UpdatePositions()
        {

            var boxenViewModels = new List<PickBoxViewModel>();

            var boxPlatz = _pickDomain.CurrendPickPos?.BoxPlatz;

            // A position with one box yields no view models. ContainsBoxen then becomes false and
            // the list is emptied. With three boxes, three view models are built.
            if (boxPlatz != null && boxPlatz.Count > 1)
            {

                foreach (var pickBox in boxPlatz)
                {
                    var model = CreateViewModel<PickBoxViewModel>(pickBox);
                    boxenViewModels.Add(model);
                }
            }

            ContainsBoxen = boxenViewModels.Count > 0;
            // The whole collection is replaced in one call, including with an empty list.
            Boxen.ReplaceRange(boxenViewModels, true);
        }

        #endregion Methoden
    }
}
