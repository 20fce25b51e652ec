/*
 * Gives a picker view-model focus handling. It registers with the BaseViewModel in its binding
 * context and reports each gain of focus under its FocusId. It accepts SetFocus and RemoveFocus
 * only for a matching, non-empty FocusId and queues the actual change on the main thread.
 */
using System;
using CYLATRO.MobileApp.Shared.Core.ViewModel.Base;
using Xamarin.Forms;

namespace CYLATRO.MobileApp.Shared.Xamarin.CustomControls
{
    /// <summary>
    /// Picker that a view model can focus or unfocus by FocusId, drawn with a border whose colour
    /// follows the focus.
    /// </summary>
    public class DefaultPicker : Picker, IViewModelControl, IDisposable, IControlElement
    {
        /// <summary>
        /// With a null or empty FocusId the picker refuses SetFocus and RemoveFocus, though each
        /// gain of focus is still reported to the view model.
        /// </summary>
        public static readonly BindableProperty FocusIdProperty =
            BindableProperty.Create(nameof(FocusId), typeof(string), typeof(DefaultPicker));

        /// <summary>
        /// Exposed through IControlElement, together with BackgroundColor, for drawing the border.
        /// </summary>
        public static readonly BindableProperty BorderColorProperty =
            BindableProperty.Create(nameof(BorderColor), typeof(Color), typeof(DefaultPicker));

        public static readonly BindableProperty BorderColorFocusedProperty =
            BindableProperty.Create(nameof(BorderColorFocused), typeof(Color), typeof(DefaultPicker));

        /// <summary>
        /// Kept so the old view model can unregister this picker before the next one registers it.
        /// </summary>
        private BaseViewModel _baseViewModel;

        public DefaultPicker()
        {
            Focused += On_Focused;
        }

        public string FocusId
        {
            get => (string)GetValue(FocusIdProperty);
            set => SetValue(FocusIdProperty, value);
        }

        public Color BorderColor
        {
            get => (Color)GetValue(BorderColorProperty);
            set => SetValue(BorderColorProperty, value);
        }

        public Color BorderColorFocused
        {
            get => (Color)GetValue(BorderColorFocusedProperty);
            set => SetValue(BorderColorFocusedProperty, value);
        }

        protected override void OnBindingContextChanged()
        {
            base.OnBindingContextChanged();

            // The picker registers with the view model of its binding context, so that view model
            // can focus it by FocusId.
            _baseViewModel?.UnregisterControl(this);
            // A binding context that is not a BaseViewModel leaves the picker unregistered.
            _baseViewModel = BindingContext as BaseViewModel;
            _baseViewModel?.RegisterControl(this);
        }

        private void On_Focused(object sender, FocusEventArgs e)
        {
            if (!e.IsFocused)
            {
                return;
            }

            // Gaining focus only reports to the view model; no tap recognizers are run here.
            _baseViewModel?.OnControlFocused(FocusId);
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            // Only the focus handler is detached; registration with the view model is left as it
            // is.
            Focused -= On_Focused;
        }

        public bool SetFocus(string identifier)
        {
            // True means a Focus call was queued on the main thread, not that the picker already
            // has the focus.
            if (!IsVisible || string.IsNullOrEmpty(FocusId) || FocusId != identifier)
            {
                return false;
            }

            Device.BeginInvokeOnMainThread(() => Focus());
            return true;
        }

        public bool RemoveFocus(string identifier)
        {
            // The picker must already hold the focus; visibility is not checked here.
            if (string.IsNullOrEmpty(FocusId) || FocusId != identifier || !IsFocused)
            {
                return false;
            }

            Device.BeginInvokeOnMainThread(Unfocus);
            return true;
        }

        public bool HasFocus()
        {
            return IsFocused;
        }

        public string GetFocusIdentifier()
        {
            return FocusId;
        }
    }
}
