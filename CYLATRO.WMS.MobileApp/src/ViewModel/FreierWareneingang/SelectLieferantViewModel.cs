/*
 * Starts a free goods receipt by selecting a supplier. The user picks a supplier from a list and
 * may type or scan a delivery note number; both are written into the shared IFreierWareneingang
 * before its Continue callback runs. Each appearance clears the previous order, reloads the
 * supplier list and rechecks whether continuing is allowed. Continuing needs a selected supplier.
 * List handlers are attached on appearing and detached on disappearing.
 */
using System;
using CYLATRO.MobileApp.Shared.Core;
using CYLATRO.MobileApp.Shared.Core.Data.Exceptions;
using CYLATRO.MobileApp.Shared.Core.ViewModel.Base;
using CYLATRO.WMS.MobileApp.Domain.FreierWareneingang;
using CYLATRO.WMS.MobileApp.Domain.Wareneingang;
using CYLATRO.WMS.MobileApp.ViewModel.Base;
using CYLATRO.WMS.MobileApp.ViewModel.Wareneingang;

namespace CYLATRO.WMS.MobileApp.ViewModel.FreierWareneingang
{
    public class SelectLieferantViewModel : PageViewModel
    {
        #region Fields

        /// <summary>
        /// Backing field for the delivery note input; it is copied to the receipt only in Continue.
        /// </summary>
        private string _lieferschein;

        #endregion Fields

        #region Constructors

        public SelectLieferantViewModel(IPageViewModelParams parameters, IFreierWareneingang wareneingang) : base(parameters)
        {
            Wareneingang = wareneingang ?? throw new ArgumentNullException(nameof(wareneingang));

            LieferantenViewModel = CreateSubViewModel<LieferantenServiceListRequestListViewModel>(null);

            Title = LocalizationProvider.Localize("FreierWareneingang_SelectLieferant_Title");
            LieferscheinTitle = LocalizationProvider.Localize("FreierWareneingang_SelectLieferant_Lieferschein");
            // Formatted once at construction with the order number present at that time; the
            // property is get-only, so the text does not follow later changes.
            ContinueButtonText = LocalizationProvider.Localize("FreierWareneingang_SelectLieferant_ContinueButton", Wareneingang.LieferantBestellungNr);
            // Enabled only while a supplier is selected; OnCanExecuteChanged must be raised
            // whenever the supplier changes.
            ContinueCommand = CreateCommand(Continue, IsContinueButtonEnabled);
        }

        #endregion Constructors

        #region Properties

        public IFreierWareneingang Wareneingang { get; }

        public LieferantenServiceListRequestListViewModel LieferantenViewModel { get; set; }

        public string LieferscheinTitle { get; }

        public string ContinueButtonText { get; }

        public RelayCommand ContinueCommand { get; }

        public string Lieferschein
        {
            get => _lieferschein;
            set => HandleInput(ref _lieferschein, value);
        }

        #endregion Properties

        #region Methods

        /// <inheritdoc />
        public override void Reset()
        {
            base.Reset();
            Wareneingang.ResetLieferantBestellung();
        }

        /// <inheritdoc />
        protected override void OnAppearing(bool isPushed)
        {
            base.OnAppearing(isPushed);
            // The order is cleared on every appearance, so coming back here drops any order from a
            // previous pass. The delivery note is then loaded back from the shared object.
            Wareneingang.ResetLieferantBestellung();
            Lieferschein = Wareneingang.Lieferschein;

            LieferantenViewModel.OnSelectedItemChanged += LieferantenViewModel_OnSelectedItemChanged;
            LieferantenViewModel.ServiceListRequest.OnThrewException += LieferantenViewModel_OnThrewException;

            // Reloads the list every time. CanExecute is rechecked because a supplier may still be
            // set from an earlier visit.
            LieferantenViewModel.ServiceRequest.Refresh();
            ContinueCommand.OnCanExecuteChanged();
        }

        /// <inheritdoc />
        protected override void OnDisappearing(bool isPopped)
        {
            base.OnDisappearing(isPopped);

            LieferantenViewModel.ServiceRequest.Cancel();
            LieferantenViewModel.OnSelectedItemChanged -= LieferantenViewModel_OnSelectedItemChanged;
            LieferantenViewModel.ServiceListRequest.OnThrewException -= LieferantenViewModel_OnThrewException;
        }

        /// <inheritdoc />
        protected override bool HasControlForCamScan()
        {
            // Turns on camera scanning for this page.
            return true;
        }

        /// <inheritdoc />
        protected override void HandleBluetoothInputInMainThread(string input)
        {
            // A scanned value is written into Lieferschein. When SubmitInputCommand returns false,
            // the scan ends in ExecuteIfCan, which continues only if a supplier is selected.
            if (SubmitInputCommand(input, s => Lieferschein = s))
            {
                // Wir weitere Eingabe erwartet.
                return;
            }

            ContinueCommand.ExecuteIfCan();
        }

        #endregion Methods

        #region Event Methods

        private void LieferantenViewModel_OnSelectedItemChanged(LieferantViewModel lieferant)
        {
            // All filtered items are unmarked first, so at most one of them stays selected. A null
            // selection leaves none marked and sets Lieferant to null, which disables Continue.
            foreach (var liefViewModel in LieferantenViewModel.FilteredItems)
            {
                liefViewModel.IsSelected = false;
            }

            if (lieferant != null)
            {
                lieferant.IsSelected = true;
            }

            Wareneingang.Lieferant = lieferant?.Lieferant;
            ContinueCommand.OnCanExecuteChanged();
        }

        private void LieferantenViewModel_OnThrewException(Exception obj)
        {
            // Exact type comparison: an empty supplier result shows a warning; any other exception
            // goes to ExceptionHandler.
            if (obj.GetType() == typeof(NotFoundException))
            {
                TextBroadcastService.Broadcast(TextBroadcastType.Warning,
                                               LocalizationProvider.Localize("FreierWareneingang_SelectLieferant_NoLieferandFound"));
            }
            else
            {
                ExceptionHandler.HandleException(obj);
            }
        }

        #endregion Event Methods

        #region Command Methods

        private bool IsContinueButtonEnabled()
        {
            // The only condition for continuing; the delivery note may be empty.
            return Wareneingang.Lieferant != null;
        }

        private void Continue()
        {
            // The trimmed note is stored before the callback runs, so the next step sees it; a
            // null note stays null.
            Wareneingang.Lieferschein = Lieferschein?.Trim();
            // Does nothing if no Continue callback is set.
            Wareneingang.Continue?.Invoke();
        }

        #endregion Command Methods
    }
}
