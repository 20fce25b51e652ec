/*
 * Shows a content view bound to a MengenEingabeViewModel and turns taps and focus requests into a
 * "Focused" MessagingCenter message sent from this control. Attaching a view model registers the
 * control with it and listens for IsEnabled changes, so the tap command's enabled state follows
 * the view model. Detaching reverses both steps.
 */
using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using CYLATRO.MobileApp.Shared.Core.ViewModel.Base;
using CYLATRO.MobileApp.Shared.Xamarin.CustomControls;
using CYLATRO.WMS.MobileApp.ViewModel.Components;
using Xamarin.Forms;

namespace CYLATRO.WMS.MobileApp.Xamarin.CustomControls
{
    public class MengenEntry : ViewModelContentView<MengenEingabeViewModel>, IViewModelControl
    {
        public const string FocusedMessage = "Focused";
        public const string FocusId = "Menge";

        #region Relay Commands
        private RelayCommand _entryContentViewTappedCommand;
        [SuppressMessage("CodeQuality", "IDE0051:Nicht verwendete private Member entfernen", Justification = "MagicPropertyWatch")]
        public RelayCommand EntryContentViewTappedCommand => _entryContentViewTappedCommand ?? (_entryContentViewTappedCommand = new RelayCommand(
            execute: o =>
            {
                ViewModel?.AnalyticsTracker.TrackEvent(nameof(EntryContentViewTappedCommand));
                // Subscribers to FocusedMessage for this control type receive this instance as the
                // sender.
                MessagingCenter.Send(this, FocusedMessage);
            },
            canExecute: o => ViewModel?.IsEnabled == true,
            mainThreadDispatcher: ViewModel?.MainThreadDispatcher));
        #endregion Relay Commands

        #region ViewModel Event Registration
        protected override void SubscribeToViewModel(MengenEingabeViewModel viewModel)
        {
            base.SubscribeToViewModel(viewModel);
            // Matched by UnregisterControl and the handler removal in UnsubscribeFromViewModel.
            viewModel.RegisterControl(this);
            viewModel.PropertyChanged += ViewModel_PropertyChanged;
        }

        protected override void UnsubscribeFromViewModel(MengenEingabeViewModel viewModel)
        {
            base.UnsubscribeFromViewModel(viewModel);
            viewModel.UnregisterControl(this);
            viewModel.PropertyChanged -= ViewModel_PropertyChanged;
        }

        protected virtual void ViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                case nameof(ViewModel.IsEnabled):
                    // Re-evaluates canExecute, which would otherwise keep the result computed
                    // before IsEnabled changed.
                    EntryContentViewTappedCommand.OnCanExecuteChanged();
                    break;
            }
        }
        #endregion ViewModel Event Registration

        #region IViewModelControl

        public bool SetFocus(string identifier)
        {
            // Uses exact, case-sensitive string equality. Any other identifier, including null,
            // falls through to false.
            if (identifier == FocusId)
            {
                MessagingCenter.Send(this, FocusedMessage);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Always reports that no focus was removed, for any identifier.
        /// </summary>
        public bool RemoveFocus(string identifier) => false;

        public bool HasFocus() => IsFocused;

        public String GetFocusIdentifier() => FocusId;

        #endregion IViewModelControl
    }
}
