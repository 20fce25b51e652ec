/*
 * Renders DefaultEntry as an Android text field that shows a tinted clear button while it is
 * focused and not empty, and that can keep the soft keyboard hidden depending on settings.
 * Keyboard hiding runs on several paths. A focus change or a KeyboardVisible setting change starts
 * a repeating 20 ms timer that hides the keyboard while the entry is focused. A text update from
 * the element stops that timer. A touch also stops it and marks the next focus change to be
 * skipped, so a tap that focuses the entry does not hide the keyboard. The Back key is intercepted
 * before the input method sees it.
 */
using System;
using System.ComponentModel;
using System.Timers;
using Android.Content;
using Android.Content.Res;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Runtime;
using Android.Text;
using Android.Views;
using Android.Views.InputMethods;
using Android.Widget;
using AndroidX.Core.Content;
using AndroidX.Core.Graphics.Drawable;
using CYLATRO.MobileApp.Shared.Core;
using CYLATRO.MobileApp.Shared.Xamarin;
using CYLATRO.MobileApp.Shared.Xamarin.CustomControls;
using CYLATRO.WMS.MobileApp.Service;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using IApplicationController = CYLATRO.MobileApp.Shared.Core.IApplicationController;
using Rect = Android.Graphics.Rect;
using TextChangedEventArgs = Android.Text.TextChangedEventArgs;

[assembly: ExportRenderer(typeof(DefaultEntry), typeof(CYLATRO.WMS.MobileApp.Xamarin.Android.Native.DefaultEntryRenderer))]
namespace CYLATRO.WMS.MobileApp.Xamarin.Android.Native
{
    public class DefaultEntryRenderer : global::Xamarin.Forms.Platform.Android.EntryRenderer, global::Android.Views.View.IOnTouchListener
    {
        private readonly Context _context;
        private readonly KeyboardVisibilityChanger _keyboardVisibilityChanger;
        private readonly ISettingsData _settingsData;
        private readonly IViewModelContainerPresenter _viewModelContainerPresenter;
        private readonly IApplicationController _applicationController;
        private Drawable _clearButtonDrawable;
        private bool _isClearButtonVisible;
        private Timer _timer;
        /// <summary>
        /// Set when a long Back press toggles the menu, so that the key-up ending the same press is
        /// not also handled as a short press.
        /// </summary>
        private bool _ignoreNextKeyUpAction;
        /// <summary>
        /// Set when a touch lifts on an unfocused entry, so the focus change that follows skips the
        /// timer and keyboard-hiding logic once.
        /// </summary>
        private bool _ignoreNextFocusForKeyboard;

        public DefaultEntryRenderer(Context context) : base(context)
        {
            _context = context ?? throw new ArgumentNullException(nameof(context));
            _viewModelContainerPresenter = ServiceProvider.Instance.GetInstance<IViewModelContainerPresenter>()
                                           ?? throw new ArgumentException(nameof(_viewModelContainerPresenter));
            _applicationController = ServiceProvider.Instance.GetInstance<IApplicationController>()
                                     ?? throw new ArgumentException(nameof(_applicationController));
            // The service must be the concrete KeyboardVisibilityChanger; another implementation
            // makes `as` yield null, and the constructor throws.
            _keyboardVisibilityChanger = ServiceProvider.Instance
                                             .GetInstance<IKeyboardVisibilityChanger>() as KeyboardVisibilityChanger ??
                                         throw new ArgumentException(nameof(KeyboardVisibilityChanger));
            _settingsData = ServiceProvider.Instance.GetInstance<ISettingsData>() ??
                            throw new ArgumentException(nameof(ISettingsData));
            ((INotifyPropertyChanged)_settingsData).PropertyChanged += SettingsData_PropertyChanged;
            // One clear-button drawable is built per renderer and reused; UpdateStyle tints it
            // with the text colour.
            InitializeClearButtonDrawable();
        }

        /// <summary>
        /// Runs before the input method receives the key, so Back can be handled here even while
        /// the soft keyboard is open.
        /// </summary>
        public override bool DispatchKeyEventPreIme(KeyEvent e)
        {
            if (e != null && e.KeyCode == Keycode.Back)
            {
                if (e.IsLongPress)
                {
                    _viewModelContainerPresenter.ToggleMenu();
                    _ignoreNextKeyUpAction = true;
                }
                else if (e.Action == KeyEventActions.Up)
                {
                    // A short press takes the first matching branch: it hides a visible keyboard,
                    // otherwise clears focus when auto focus is off, otherwise passes the press to
                    // the application controller.
                    if (_ignoreNextKeyUpAction)
                        _ignoreNextKeyUpAction = false;
                    else if (IsSoftKeyboardVisible())
                        _keyboardVisibilityChanger.HideKeyboard();
                    else if (!_settingsData.AutoFocusEnabled)
                        Control?.ClearFocus();
                    else
                        _applicationController.HandleBackButtonPressed();
                }

                // Every Back event, down events included, is consumed here, so base dispatch never
                // sees Back.
                return true;
            }

            return base.DispatchKeyEventPreIme(e);
        }

        protected override void Dispose(bool disposing)
        {
            // The tick handler is detached and the timer dropped, so later ticks no longer call
            // into this renderer.
            if (_timer != null)
            {
                _timer.Elapsed -= KeyboardVisibilityTimerTick;
                _timer.Dispose();
                _timer = null;
            }

            base.Dispose(disposing);
            if (_settingsData != null)
                ((INotifyPropertyChanged)_settingsData).PropertyChanged -= SettingsData_PropertyChanged;
        }

        protected override void OnElementChanged(ElementChangedEventArgs<Entry> e)
        {
            // Detaching from the current Control before base handling and reattaching afterwards
            // keeps the handlers from being added twice.
            UnsubscribeFromEvents();
            base.OnElementChanged(e);
            SubscribeToEvents();
            if (e.NewElement is DefaultEntry defaultEntry) UpdateStyle(defaultEntry);

            // Select-all-on-focus is turned on only the first time an element is attached.
            if (e.OldElement == null && Control != null) Control.SetSelectAllOnFocus(true);
        }

        protected override void OnElementPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Text changes are handled here instead of by base, so the text is written only when
            // it differs and the keyboard logic can react.
            if (e.PropertyName == Entry.TextProperty.PropertyName)
            {
                // Skipping equal text avoids resetting the native text and its selection for no
                // change.
                if (Control != null && Element != null && Control.Text != Element.Text)
                {
                    Control.Text = Element.Text;
                    // Reselecting all the text keeps further typing replacing it while the field
                    // is focused.
                    if (Control is { HasFocus: true })
                        Control.SelectAll();
                }

                // New text brings the keyboard back unless hiding currently applies, and any
                // pending hide timer is stopped.
                if (!KeyBoardShouldBeHidden()) _keyboardVisibilityChanger.ShowKeyboard();

                StopKeyboardVisibilityTimer();
            }
            else
            {
                base.OnElementPropertyChanged(sender, e);
                if (sender is DefaultEntry defaultEntry)
                    if (e.PropertyName.Equals(nameof(Entry.TextColor)))
                        UpdateStyle(defaultEntry);
                    else if (e.PropertyName == VisualElement.BackgroundColorProperty.PropertyName)
                        NativeBoxRenderer.UpdateBorderBackgroud(this, defaultEntry);
            }
        }

        protected override void OnFocusChangeRequested(object sender, VisualElement.FocusRequestArgs e)
        {
            // When hiding does not apply, base focus handling runs; otherwise focus is granted
            // here without the base logic.
            if (!KeyBoardShouldBeHiddenOnFocusChange())
            {
                base.OnFocusChangeRequested(sender, e);
                return;
            }

            if (Control == null) return;
            e.Result = true;
            if (e.Focus)
                Device.BeginInvokeOnMainThread(() =>
                {
                    // The posted action runs later, so the Control may be gone or its native
                    // handle released by then.
                    if (Control == null || Control.Handle == IntPtr.Zero) return;
                    if (Control is IPopupTrigger popupTrigger) popupTrigger.ShowPopupOnFocus = true;

                    Control?.RequestFocus();
                });
            else
                Control.ClearFocus();
        }

        protected virtual void UpdateStyle(DefaultEntry defaultEntry)
        {
            if (Control == null) return;

            var color = defaultEntry.TextColor.ToAndroid();
            var colorStateList = ColorStateList.ValueOf(color);
            DrawableCompat.SetTintList(_clearButtonDrawable, colorStateList);

            // API 29 and later set the cursor drawable through the public setter. API 21–28 write
            // TextView's cursor resource field through JNI. Older versions only tint the
            // background with the text colour.
            if ((int)Build.VERSION.SdkInt >= 29)
            {
                Control.SetTextCursorDrawable(Resource.Drawable.cursor_entry_control);
            }
            else if ((int)Build.VERSION.SdkInt >= 21)
            {
                var fieldID = JNIEnv.GetFieldID(JNIEnv.FindClass(typeof(TextView)), "mCursorDrawableRes", "I");
                JNIEnv.SetField(Control.Handle, fieldID, Resource.Drawable.cursor_entry_control);
            }
            else
            {
                var porterDuffMode = PorterDuff.Mode.SrcAtop;
                if (porterDuffMode != null) Control.Background?.SetColorFilter(color, porterDuffMode);
            }

            NativeBoxRenderer.SetBorderBackgroud(this, defaultEntry);
        }

        protected virtual void UpdateCompoundDrawables()
        {
            if (Control == null) return;

            // The flag is also read by OnTouch, so a touch at the field's end clears text only
            // while the button is shown.
            _isClearButtonVisible = Control is { HasFocus: true, Text.Length: > 0 };
            if (_isClearButtonVisible)
                Control.SetCompoundDrawablesRelativeWithIntrinsicBounds(null, null, _clearButtonDrawable, null);
            else
                Control.SetCompoundDrawablesRelativeWithIntrinsicBounds(0, 0, 0, 0);
        }

        private void InitializeClearButtonDrawable()
        {
            // Wrapping with DrawableCompat lets the tint set in UpdateStyle apply on every API
            // level.
            var drawable = DrawableCompat.Wrap(ContextCompat.GetDrawable(_context, Resource.Drawable.clear_input));
            drawable.SetBounds(0, 0, drawable.IntrinsicWidth, drawable.IntrinsicHeight);
            _clearButtonDrawable = drawable;
        }

        private void SubscribeToEvents()
        {
            if (Control == null) return;
            Control.TextChanged += EditText_TextChanged;
            Control.FocusChange += EditText_FocusChange;
            // The renderer receives touches on the control itself, through OnTouch.
            Control.SetOnTouchListener(this);
        }

        private void UnsubscribeFromEvents()
        {
            if (Control == null) return;
            Control.TextChanged -= EditText_TextChanged;
            Control.FocusChange -= EditText_FocusChange;
        }

        private void EditText_TextChanged(object sender, TextChangedEventArgs e)
        {
            UpdateCompoundDrawables();
        }

        private void EditText_FocusChange(object sender, global::Android.Views.View.FocusChangeEventArgs e)
        {
            if (Element is DefaultEntry defaultEntry) NativeBoxRenderer.UpdateBorderBackgroud(this, defaultEntry);
            UpdateCompoundDrawables();
            // A focus change caused by a tap is skipped once, so the keyboard is not hidden right
            // after the user taps into the field.
            if (_ignoreNextFocusForKeyboard)
            {
                _ignoreNextFocusForKeyboard = false;
            }
            else
            {
                UpdateKeyboardVisibilityTimer();
                if (e.HasFocus) UpdateKeyboardVisibility();
            }

            ((IElementController)Element)?.SetValueFromRenderer(VisualElement.IsFocusedPropertyKey, e.HasFocus);
        }

        private void SettingsData_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only a change to KeyboardVisible re-evaluates the timer; other settings are ignored.
            if (e.PropertyName.Equals(nameof(_settingsData.KeyboardVisible))) UpdateKeyboardVisibilityTimer();
        }

        private void UpdateKeyboardVisibilityTimer()
        {
            if (KeyBoardShouldBeHidden())
                StartKeyboardVisibilityTimer();
            else
                StopKeyboardVisibilityTimer();
        }

        private void StartKeyboardVisibilityTimer()
        {
            if (_timer == null)
            {
                // System.Timers.Timer repeats by default and fires on a pool thread, so the check
                // runs every 20 ms until the timer is stopped.
                _timer = new Timer(20);
                _timer.Elapsed += KeyboardVisibilityTimerTick;
            }

            _timer.Enabled = true;
        }

        private void StopKeyboardVisibilityTimer()
        {
            if (_timer != null)
                _timer.Enabled = false;
        }

        private bool KeyBoardShouldBeHidden()
        {
            // This adds one condition to the focus-change check: the control must currently hold
            // focus.
            return KeyBoardShouldBeHiddenOnFocusChange() && Control != null && Control.HasFocus;
        }

        private bool KeyBoardShouldBeHiddenOnFocusChange()
        {
            // Hiding applies only when the keyboard setting is off and the element is a
            // DefaultEntry that allows hiding on focus.
            return !_settingsData.KeyboardVisible && Element is DefaultEntry defaultEntry && defaultEntry.KeyboardCanBeHiddenOnFocus;
        }

        private void KeyboardVisibilityTimerTick(object source, ElapsedEventArgs e)
        {
            // The timer keeps re-hiding the keyboard while it is detected as visible, so a
            // keyboard that reopens is closed again within one interval.
            if (KeyBoardShouldBeHidden() && IsSoftKeyboardVisible())
                _keyboardVisibilityChanger.HideSoftKeyboard(default, Control);
        }

        private void UpdateKeyboardVisibility()
        {
            // Unlike the timer, this hides the keyboard once, without first checking whether it is
            // showing.
            if (KeyBoardShouldBeHidden())
                _keyboardVisibilityChanger.HideSoftKeyboard(default, Control);
        }

        private bool IsSoftKeyboardVisible()
        {
            var softKeyboardVisible = false;
            if (RootView is { } decorView)
            {
                var visibleDisplayFrame = new Rect();
                decorView.GetWindowVisibleDisplayFrame(visibleDisplayFrame);
                var totalHeight = decorView.Height;
                // The keyboard counts as visible when it covers more than 15% of the root view's
                // height. For example, with height 2000 and visible bottom 1600, 400 > 300 gives
                // visible; with bottom 1800, 200 is not more than 300.
                softKeyboardVisible = totalHeight - visibleDisplayFrame.Bottom > totalHeight * 0.15;
            }

            return softKeyboardVisible;
        }

        /// <summary>
        /// Returns false except when the text is cleared, so ordinary touches still reach the
        /// control's own handling.
        /// </summary>
        public virtual bool OnTouch(global::Android.Views.View v, MotionEvent e)
        {
            if (Control == null || e == null) return false;
            if (e.Action != MotionEventActions.Up) return false;
            StopKeyboardVisibilityTimer();
            // This checks the renderer view's focus, not the Control's.
            if (!HasFocus) _ignoreNextFocusForKeyboard = true;
            if (!_isClearButtonVisible) return false;
            var drawables = Control.GetCompoundDrawables();
            // Index 2 holds the right-hand drawable; the clear button is set as the relative end
            // drawable.
            if (drawables.Length < 3) return false;
            var clearButtonDrawable = drawables[2];
            if (clearButtonDrawable == null) return false;
            // The hit area is the clear button's width measured in from the control's right edge,
            // compared with the touch's X within the control.
            var left = Control.Width - clearButtonDrawable.Bounds.Width();
            // For example, with a width of 600 and a button 48 wide, touches at X of 552 or more
            // clear the text.
            if (e.GetX() < left) return false;
            // Clearing the text fires TextChanged, which hides the clear button again.
            Control.Text = string.Empty;
            return true;
        }
    }
}
