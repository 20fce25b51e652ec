/*
 * Lets the user view, change and remove the Vorgabe of an article, given either as a typed or
 * scanned LagerPlatz or as a Bereich picked from LagerPlatzBereiche. Changes go through
 * ChangeVorgabeplatzServiceRequest and removals through DeleteVorgabeplatzServiceRequest. Both
 * requests must be assigned before the page appears, because OnAppearing subscribes to them
 * without null checks. Their success handlers write the server state into VorgabeFromGetRequest
 * and then back into the inputs through SetVorgabeplatz. VorgabeFromGetRequest is the last known
 * server value, which decides whether picking a Bereich sends a request and whether the search
 * button is enabled.
 */
using System.Linq;
using CYLATRO.MobileApp.Shared.Core.Model;
using CYLATRO.MobileApp.Shared.Core.ViewModel.Base;
using CYLATRO.WMS.MobileApp.Model.Vorgabe;
using CYLATRO.WMS.MobileApp.Service.Requests.Informationen;
using CYLATRO.WMS.MobileApp.ViewModel.Base;
using CYLATRO.WMS.MobileApp.ViewModel.Info.BaseViewModels;

namespace CYLATRO.WMS.MobileApp.ViewModel.Info.Pages
{
    public class ArtikelVorgabeViewModel : PageViewModel
    {
        public string Introduction { get; set; }
        public string LagerPlatzBereichPickerTitle { get; set; }
        public Vorgabe VorgabeFromGetRequest { get; set; }
        public IChangeVorgabeplatzServiceRequest ChangeVorgabeplatzServiceRequest
        {
            get;
            set;
        }
        public IDeleteVorgabeplatzServiceRequest DeleteVorgabeplatzServiceRequest
        {
            get;
            set;
        }
        public ObservableRangeCollection<WarenLagerBereichViewModel> LagerPlatzBereiche { get; }
        public string LagerPlatzBereichTitle { get; }
        public string LagerPlatzTitle { get; }
        public string SubmitLagerPlatzButtonText { get; }
        public string SubmitRemoveVorgabeButtonText { get; }
        public RelayCommand SubmitLagerPlatzCommand { get; }
        public RelayCommand SubmitRemoveVorgabeCommand { get; }

        public ArtikelVorgabeViewModel(IPageViewModelParams parameters)
            : base(parameters)
        {
            LagerPlatzBereichTitle =
                LocalizationProvider.Localize("Info_Vorgabe_LagerplatzBereich_Title");
            LagerPlatzTitle =
                LocalizationProvider.Localize("Info_Vorgabe_Vorgabeplatz_Title");
            SubmitLagerPlatzButtonText =
                LocalizationProvider.Localize("Info_Vorgabe_SearchVorgabeplatzButton_Title");
            SubmitRemoveVorgabeButtonText =
                LocalizationProvider.Localize("Info_Vorgabe_RemoveVorgabeplatzButton_Title");
            Introduction =
                LocalizationProvider.Localize("Info_Vorgabe_Introduction");
            LagerPlatzBereichPickerTitle =
                LocalizationProvider.Localize("Info_Vorgabe_LagerPlatzBereichPicker_Title");
            SubmitLagerPlatzCommand = CreateCommand(SubmitLagerPlatz, IsLagerPlatzCommandButtonEnabled, "SubmitLagerPlatzCommand");
            SubmitRemoveVorgabeCommand = CreateCommand(SubmitRemoveLagerPlatz, IsRemoveVorgabeCommandButtonEnabled, "SubmitRemoveVorgabeCommand");
            LagerPlatzBereiche = new ObservableRangeCollection<WarenLagerBereichViewModel>();
        }
        private string _lagerPlatz;

        public string LagerPlatz
        {
            get => _lagerPlatz;
            set
            {
                // When HandleInput reports a change, both commands are re-evaluated, because each
                // command's enabled state depends on LagerPlatz.
                if(HandleInput(ref _lagerPlatz, value))
                {
                    SubmitLagerPlatzCommand.OnCanExecuteChanged();
                    SubmitRemoveVorgabeCommand.OnCanExecuteChanged();
                }
            }
        }
        private WarenLagerBereichViewModel _lagerPlatzBereich;

        public WarenLagerBereichViewModel LagerPlatzBereich
        {
            get => _lagerPlatzBereich;
            set
            {
                // Nothing runs unless the selection actually changed. Key 0 counts as "no
                // Bereich", so neither it nor null sends a request.
                if (Set(ref _lagerPlatzBereich, value))
                {
                    SubmitRemoveVorgabeCommand.OnCanExecuteChanged();
                    if (!(value?.WarenLagerBereich is null)
                        && !value.WarenLagerBereich.Key.Equals(0))
                    {
                        // A request is sent only when the chosen key differs from the server's
                        // Bereich, or when no Vorgabe or Bereich is known yet (null falls back to
                        // true). For example, with server Key 5, picking 5 does nothing and
                        // picking 7 sends a change.
                        if (!VorgabeFromGetRequest?.LagerBereich?.Key.Equals(value.WarenLagerBereich.Key) ?? true)
                        {
                            ChangeVorgabeplatzServiceRequest.SetVorgabe(value.WarenLagerBereich);
                            ChangeVorgabeplatzServiceRequest.Refresh();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Pushes a Vorgabe into the inputs through the property setters, so the commands are
        /// re-evaluated. A null vorgabe or name gives an empty LagerPlatz, and a Bereich with no
        /// matching key in the list gives a null selection.
        /// </summary>
        public void SetVorgabeplatz(Vorgabe vorgabe)
        {
            LagerPlatz = vorgabe?.LagerPlatzName ?? string.Empty;
            LagerPlatzBereich = LagerPlatzBereiche?.FirstOrDefault(b => b.WarenLagerBereich.Key.Equals(vorgabe?.LagerBereich?.Key));
        }

        protected override void OnAppearing(bool isPushed)
        {
            base.OnAppearing(isPushed);

            // Handlers are added on each appearance and removed in OnDisappearing, so they do not
            // stack across repeated visits.
            ChangeVorgabeplatzServiceRequest.OnSucceeded += ChangeVorgabeplatzServiceRequestOnSucceeded;
            DeleteVorgabeplatzServiceRequest.OnSucceeded += DeleteVorgabeplatzServiceRequestOnSucceeded;
        }

        protected override void OnDisappearing(bool isPopped)
        {
            base.OnDisappearing(isPopped);

            // Pending requests are cancelled before the handlers are detached, so a late result
            // does not change a page that is no longer shown.
            ChangeVorgabeplatzServiceRequest.Cancel();
            ChangeVorgabeplatzServiceRequest.OnSucceeded -= ChangeVorgabeplatzServiceRequestOnSucceeded;

            DeleteVorgabeplatzServiceRequest.Cancel();
            DeleteVorgabeplatzServiceRequest.OnSucceeded -= DeleteVorgabeplatzServiceRequestOnSucceeded;
        }

        protected override void HandleBluetoothInputInMainThread(string input)
        {
            LagerPlatz = input;
            SubmitLagerPlatzCommand.ExecuteIfCan(null, true);
        }

        #region SubmitSearch

        private void SubmitLagerPlatz()
        {
            // If SubmitInputCommand returns true, the input has been handled there and no change
            // request is sent.
            if (SubmitInputCommand(LagerPlatz, s => LagerPlatz = s)) return;

            ChangeVorgabeplatzServiceRequest.SetVorgabe(LagerPlatz);
            ChangeVorgabeplatzServiceRequest.Refresh();
        }

        private void SubmitRemoveLagerPlatz()
        {
            DeleteVorgabeplatzServiceRequest.Refresh();
        }

        #endregion

        private bool IsLagerPlatzCommandButtonEnabled()
        {
            // The button is disabled only when the input is blank, a Vorgabe is known, and its
            // name equals the input. For example, input "" with name "" is disabled, while input
            // "" with name "A1" stays enabled.
            if(string.IsNullOrWhiteSpace(LagerPlatz)
                && !(VorgabeFromGetRequest is null)
                && VorgabeFromGetRequest.LagerPlatzName == LagerPlatz)
            {
                return false;
            }
            return true;
        }

        private bool IsRemoveVorgabeCommandButtonEnabled()
        {
            // With text in LagerPlatz, removal is always allowed. Otherwise it needs a Bereich
            // with a nonzero key, so an empty input with Key 0 is disabled.
            if(string.IsNullOrWhiteSpace(LagerPlatz))
            {
                return !(LagerPlatzBereich?.WarenLagerBereich is null || LagerPlatzBereich.WarenLagerBereich.Key.Equals(0));
            }
            return true;
        }

        private void DeleteVorgabeplatzServiceRequestOnSucceeded()
        {
            VorgabeFromGetRequest = null;
            SetVorgabeplatz(null);
        }
        /// <summary>
        /// VorgabeFromGetRequest is set before SetVorgabeplatz, so the Bereich setter sees a
        /// matching key and does not send another change request. Reset runs after Result has been
        /// read.
        /// </summary>
        private void ChangeVorgabeplatzServiceRequestOnSucceeded()
        {
            var changedVorgabe = ChangeVorgabeplatzServiceRequest.Result;
            VorgabeFromGetRequest = changedVorgabe;
            SetVorgabeplatz(changedVorgabe);
            ChangeVorgabeplatzServiceRequest.Reset();
        }
    }
}
