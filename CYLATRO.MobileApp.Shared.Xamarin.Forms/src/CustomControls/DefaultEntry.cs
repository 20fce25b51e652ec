/*
 * Couples an entry to the BaseViewModel in its binding context. The entry registers there, reports
 * each gain of focus, and answers SetFocus and RemoveFocus calls that name its FocusId by queuing
 * the change on the main thread. Completed leads to CompletedCommand after a short delay. When tap
 * recognizers run on focus, the entry drops the focus again, so it acts as a button.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using CYLATRO.MobileApp.Shared.Core.Utils;
using CYLATRO.MobileApp.Shared.Core.ViewModel.Base;
using Xamarin.Forms;

namespace CYLATRO.MobileApp.Shared.Xamarin.CustomControls
{
    /// <summary>
    /// Entry that a view model can focus or unfocus by FocusId, runs CompletedCommand after
    /// editing ends, and treats gaining focus as a tap when tap recognizers are attached.
    /// </summary>
    public class DefaultEntry : Entry, IViewModelControl, IDisposable, IControlElement
    {
        /// <summary>
        /// Checked with CanExecute(null) before it is scheduled, then executed with a null
        /// parameter.
        /// </summary>
        public static readonly BindableProperty CompletedCommandProperty =
            BindableProperty.Create(nameof(CompletedCommand), typeof(ICommand), typeof(DefaultEntry));

        public static readonly BindableProperty KeyboardCanBeHiddenOnFocusProperty =
            BindableProperty.Create(nameof(KeyboardCanBeHiddenOnFocus), typeof(bool), typeof(DefaultEntry), false);

        /// <summary>
        /// The name that the view model passes to SetFocus and RemoveFocus; a null or empty FocusId
        /// makes the entry refuse both.
        /// </summary>
        public static readonly BindableProperty FocusIdProperty =
            BindableProperty.Create(nameof(FocusId), typeof(string), typeof(DefaultEntry));

        /// <summary>
        /// The two border colours are read through IControlElement, together with BackgroundColor,
        /// for the unfocused and focused border.
        /// </summary>
        public static readonly BindableProperty BorderColorProperty =
            BindableProperty.Create(nameof(BorderColor), typeof(Color), typeof(DefaultEntry));

        public static readonly BindableProperty BorderColorFocusedProperty =
            BindableProperty.Create(nameof(BorderColorFocused), typeof(Color), typeof(DefaultEntry));

        /// <summary>
        /// The view model this entry is registered with, kept so that registration can be undone
        /// when the binding context changes.
        /// </summary>
        private BaseViewModel _baseViewModel;

        public DefaultEntry()
        {
            // Both handlers are detached again in Dispose(bool).
            Completed += On_Completed;
            Focused += On_Focused;
        }

        public ICommand CompletedCommand
        {
            get => (ICommand)GetValue(CompletedCommandProperty);
            set => SetValue(CompletedCommandProperty, value);
        }

        /// <summary>
        /// Whether the soft keyboard may stay hidden when the entry gets the focus.
        /// </summary>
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

            // The entry registers with the view model of its binding context, so that view model
            // can focus it by FocusId.
            _baseViewModel?.UnregisterControl(this);
            // A context that is not a BaseViewModel leaves the field null, so the entry stays
            // unregistered until a view model context returns.
            _baseViewModel = BindingContext as BaseViewModel;
            _baseViewModel?.RegisterControl(this);
        }

        private void On_Completed(object sender, EventArgs e)
        {
            // A null command and one that cannot execute both skip the delay, because != true
            // covers null and false. CanExecute is checked only here, before the delay. The
            // command is read again when the continuation runs on the captured context.
            if (CompletedCommand?.CanExecute(null) != true)
            {
                return;
            }

            // The command runs shortly after Completed, once the entry's text binding has been
            // written back.
            Task
                .Delay(50)
                .ContinueWith(_ => CompletedCommand?.Execute(null), TaskScheduler.FromCurrentSynchronizationContext())
                .FireAndForget(_baseViewModel?.ExceptionHandler);
        }

        private void On_Focused(object sender, FocusEventArgs e)
        {
            // Only a gain of focus goes on.
            if (!e.IsFocused)
            {
                return;
            }

            // The view model learns the FocusId that now holds the focus before any tap command
            // runs, even when FocusId is null.
            _baseViewModel?.OnControlFocused(FocusId);

            var anyCallbackExecuted = false;
            // Every recognizer whose command can execute runs, not just the first; two enabled
            // recognizers give two executions on one focus.
            foreach (var tapGestureRecognizer in GestureRecognizers.OfType<TapGestureRecognizer>())
            {
                if (tapGestureRecognizer.Command?.CanExecute(tapGestureRecognizer.CommandParameter) == true)
                {
                    tapGestureRecognizer.Command.Execute(tapGestureRecognizer.CommandParameter);
                    anyCallbackExecuted = true;
                }
            }

            // Unfocus is queued on the main thread rather than called directly, so it runs after
            // this handler has returned.
            if (anyCallbackExecuted)
            {
                // The entry then acts as a button and does not keep the keyboard up.
                Device.BeginInvokeOnMainThread(Unfocus);
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            // Only the event subscriptions are undone; registration with the view model stays
            // until the binding context changes.
            Completed -= On_Completed;
            Focused -= On_Focused;
        }

        public bool SetFocus(string identifier)
        {
            // A hidden entry, an unnamed one or one named differently refuses. True only means a
            // Focus call was queued, not that the entry already has the focus.
            if (!IsVisible || string.IsNullOrEmpty(FocusId) || FocusId != identifier)
            {
                return false;
            }

            Device.BeginInvokeOnMainThread(() => Focus());
            return true;
        }

        public bool RemoveFocus(string identifier)
        {
            // Unlike SetFocus, visibility is not checked, but the entry must already hold the
            // focus; otherwise false is returned and nothing is queued.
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
