/*
 * A multi-line editor that registers itself with its binding context's view model so that the view
 * model can move focus to it by an identifier. It also turns editor events into commands. Each
 * time the binding context changes, the editor unregisters from the previous view model and
 * registers with the new one, but only when that context derives from BaseViewModel. Completing
 * input runs CompletedCommand after a short delay on the UI context, and failures go to the view
 * model's exception handler. Gaining focus runs every executable tap-gesture command and then
 * drops focus again. Dispose detaches both handlers that the constructor wires.
 */
using CYLATRO.MobileApp.Shared.Core.Utils;
using CYLATRO.MobileApp.Shared.Core.ViewModel.Base;
using CYLATRO.MobileApp.Shared.Xamarin.CustomControls;
using CYLATRO.WMS.MobileApp.ViewModel.Base;
using System;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.Forms;
using BaseViewModel = CYLATRO.MobileApp.Shared.Core.ViewModel.Base.BaseViewModel;

namespace CYLATRO.WMS.MobileApp.Xamarin.CustomControls
{
    public sealed class DefaultEditor : Editor, IViewModelControl, IDisposable, IControlElement
    {
        /// <summary>
        /// Command run after the editor's Completed event. It is executed with a null parameter and
        /// skipped when CanExecute(null) returns false.
        /// </summary>
        public static readonly BindableProperty CompletedCommandProperty =
                BindableProperty.Create("CompletedCommand", typeof(ICommand), typeof(DefaultEditor));

        public static readonly BindableProperty KeyboardCanBeHiddenOnFocusProperty =
            BindableProperty.Create("KeyboardCanBeHiddenOnFocus", typeof(bool), typeof(DefaultEditor), false);

        /// <summary>
        /// Identifier compared by SetFocus and RemoveFocus. A null or empty value makes both calls
        /// return false, so the editor never takes or gives up focus through them.
        /// </summary>
        public static readonly BindableProperty FocusIdProperty =
            BindableProperty.Create("FocusId", typeof(string), typeof(DefaultEditor));

        public new static readonly BindableProperty BorderColorProperty =
            BindableProperty.Create("BorderColor", typeof(Color), typeof(DefaultEntry));

        public new static readonly BindableProperty BorderColorFocusedProperty =
            BindableProperty.Create("BorderColorFocused", typeof(Color), typeof(DefaultEntry));

        /// <summary>
        /// View model the editor is currently registered with. It is kept so the registration can
        /// be undone on the next binding-context change.
        /// </summary>
        private BaseViewModel _baseViewModel;

        public DefaultEditor()
        {
            // These handlers stay attached until Dispose removes them.
            Completed += On_Completed;
            Focused += On_Focused;
        }

        public ICommand CompletedCommand
        {
            get => (ICommand)GetValue(CompletedCommandProperty);
            set => SetValue(CompletedCommandProperty, value);
        }
        public bool KeyboardCanBeHiddenOnFocus
        {
            get => (bool)GetValue(KeyboardCanBeHiddenOnFocusProperty);
            set => SetValue(KeyboardCanBeHiddenOnFocusProperty, value);
        }

        public string FocusId
        {
            get => (string)GetValue(FocusIdProperty);
            set => SetValue(FocusIdProperty, value);
        }

        public new Color BorderColor
        {
            get => (Color)GetValue(BorderColorProperty);
            set => SetValue(BorderColorProperty, value);
        }

        public new Color BorderColorFocused
        {
            get => (Color)GetValue(BorderColorFocusedProperty);
            set => SetValue(BorderColorFocusedProperty, value);
        }

        protected override void OnBindingContextChanged()
        {
            base.OnBindingContextChanged();

            UpdateBaseViewModel();
        }

        //https://stackoverflow.com/questions/14705284/on-bindingcontext-changed-for-controls-in-c-sharp-windows-phone
        private void UpdateBaseViewModel()
        {
            // Unregistering from the previous view model comes first, so the control is not left
            // registered with a context it no longer binds to.
            _baseViewModel?.UnregisterControl(this);

            if (BindingContext != null)
            {
                // IsSubclassOf is false for BaseViewModel itself, so only derived view models get
                // the registration. Any other context leaves the previous reference in the field.
                if (BindingContext.GetType().IsSubclassOf(typeof(BaseViewModel)))
                {
                    _baseViewModel = (BaseViewModel)BindingContext;
                    _baseViewModel.RegisterControl(this);
                }
            }
        }

        private void On_Completed(object sender, EventArgs e)
        {
            if (CompletedCommand == null)
            {
                return;
            }
            if (CompletedCommand?.CanExecute(null) == false)
            {
                return;
            }
            // The command runs 50 ms later, on the synchronization context captured here. The
            // continuation reads CompletedCommand again, so a command swapped during the delay is
            // the one executed. Exceptions are handed to the registered view model's handler.
            Task
                .Delay(50)
                .ContinueWith(_ => CompletedCommand?.Execute(null), TaskScheduler.FromCurrentSynchronizationContext())
                .FireAndForget(_baseViewModel?.ExceptionHandler);
        }

        private void On_Focused(object sender, FocusEventArgs e)
        {
            // Only gaining focus is handled; losing focus is ignored.
            if (!e.IsFocused) {
                return;
            }

            var tapGestureRecognizersCommands = GestureRecognizers?.OfType<TapGestureRecognizer>();
            if (tapGestureRecognizersCommands == null) {
                return;
            }
            // Each tap recognizer whose command can execute with its own parameter is run. If at
            // least one ran, focus is dropped afterwards on the main thread, so the tap action
            // replaces editing. When no command runs, the editor keeps focus as usual.
            bool anyCallbackExecuted = false;
            foreach (TapGestureRecognizer tapGestureRecognizer in tapGestureRecognizersCommands)
            {
                if (tapGestureRecognizer.Command?.CanExecute(tapGestureRecognizer.CommandParameter) == true) {
                    tapGestureRecognizer.Command.Execute(tapGestureRecognizer.CommandParameter);
                    anyCallbackExecuted = true;
                }
            }
            if (anyCallbackExecuted) {
                Device.BeginInvokeOnMainThread(Unfocus);
            }
        }

        public void Dispose()
        {
            Completed -= On_Completed;
            Focused -= On_Focused;
        }

        public bool SetFocus(string identifier)
        {
            // Returns true only when the editor is visible and FocusId is non-empty and equal to
            // identifier. Focus is queued on the main thread, so true means focus was requested,
            // not that it has already moved.
            if (IsVisible == false)
            {
                return false;
            }

            var focusId = FocusId;

            if (string.IsNullOrEmpty(focusId))
            {
                return false;
            }

            if (focusId != identifier)
            {
                return false;
            }

            Device.BeginInvokeOnMainThread(() => Focus());
            return true;
        }

        public bool RemoveFocus(string identifier)
        {
            var focusId = FocusId;

            if (string.IsNullOrEmpty(focusId))
            {
                return false;
            }

            if (focusId != identifier)
            {
                return false;
            }

            // Unlike SetFocus, visibility is not checked. An editor that is not focused returns
            // false, so the caller can tell whether anything was released.
            if (IsFocused == false)
            {
                return false;
            }

            Device.BeginInvokeOnMainThread(() => Unfocus());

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
