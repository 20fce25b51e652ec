/*
 * Adds a tappable insert icon at the trailing end of InsertEntry fields. UpdateCompoundDrawables
 * shows the icon only while the field is empty and the element's InsertCommand can execute, and
 * records that in _isInsertButtonVisible. OnTouch then treats a finger lift inside the icon's
 * horizontal span as a tap and runs the command. The drawable is built once in the constructor and
 * reused.
 */
using System;
using Android.Content;
using Android.Graphics.Drawables;
using Android.Views;
using AndroidX.Core.Content;
using AndroidX.Core.Graphics.Drawable;
using CYLATRO.WMS.MobileApp.Xamarin.CustomControls;

[assembly: Xamarin.Forms.ExportRenderer(typeof(InsertEntry), typeof(CYLATRO.WMS.MobileApp.Xamarin.Android.Native.InsertEntryRenderer))]
namespace CYLATRO.WMS.MobileApp.Xamarin.Android.Native
{
    public class InsertEntryRenderer : DefaultEntryRenderer
    {
        private readonly Context _context;
        private Drawable _insertButtonDrawable;
        private bool _isInsertButtonVisible;

        public InsertEntryRenderer(Context context) : base(context)
        {
            _context = context ?? throw new ArgumentNullException(nameof(context));
            InitializeInsertButtonDrawable();
        }

        public override bool OnTouch(View v, MotionEvent e)
        {
            // The base handler gets first claim on the touch; the insert hit test runs only if it
            // did not consume the event.
            if (base.OnTouch(v, e))
                return true;

            if (Control == null)
                return false;

            if (e.Action != MotionEventActions.Up)
                return false;

            if (!_isInsertButtonVisible)
                return false;

            // In the left, top, right, bottom array, index 2 is the right slot, where the relative
            // end drawable appears in left-to-right layouts.
            var drawableCompound = Control.GetCompoundDrawables();
            if (drawableCompound.Length < 3)
                return false;

            if (drawableCompound[2] == null)
                return false;

            // RawX is screen-based, so the hit region is measured from the control's screen position.
            var controlLocation = new int[2];
            Control.GetLocationOnScreen(controlLocation);
            // Example: a control at screen x 100 that is 600 pixels wide, with a 48-pixel icon,
            // gives a start of 652, so lifts at RawX 652 or more run the command.
            var insertButtonStart = controlLocation[0] + Control.Width - drawableCompound[2].Bounds.Width();
            if (e.RawX < insertButtonStart)
                return false;

            if (Element is InsertEntry insertEntry)
                insertEntry.InsertCommand.Execute(null);

            return true;
        }

        protected override void UpdateCompoundDrawables()
        {
            base.UpdateCompoundDrawables();

            if (Control == null)
                return;

            _isInsertButtonVisible = string.IsNullOrEmpty(Control.Text) && (Element as InsertEntry)?.InsertCommand?.CanExecute(null) == true;
            if (_isInsertButtonVisible)
            {
                Control.SetCompoundDrawablesRelativeWithIntrinsicBounds(null, null, _insertButtonDrawable, null);
            }
        }

        private void InitializeInsertButtonDrawable()
        {
            var drawable = DrawableCompat.Wrap(ContextCompat.GetDrawable(_context, Resource.Drawable.input_done)); // set the Drawable you want to be shown
            drawable.SetBounds(0, 0, drawable.IntrinsicWidth, drawable.IntrinsicHeight);
            _insertButtonDrawable = drawable;
        }
    }
}
