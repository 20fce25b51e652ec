/*
 * Renders DefaultButton elements on Android through the AppCompat button renderer. It restyles the
 * native button when an element is attached and again when its background or text color changes.
 * Both paths go through UpdateStyle, which copies the Forms text color to the native view and
 * turns off all-caps. UpdateStyle does this only once a native control exists and the element has
 * both its enabled and disabled styles set.
 */
using System;
using System.ComponentModel;
using Android.Content;
using Android.Widget;
using CYLATRO.WMS.MobileApp.Xamarin.CustomControls;
using Xamarin.Forms.Platform.Android;

[assembly: Xamarin.Forms.ExportRenderer(typeof(DefaultButton), typeof(CYLATRO.WMS.MobileApp.Xamarin.Android.Native.DefaultButtonRenderer))]
namespace CYLATRO.WMS.MobileApp.Xamarin.Android.Native
{
    public class DefaultButtonRenderer : global::Xamarin.Forms.Platform.Android.AppCompat.ButtonRenderer
    {
        private readonly Context _context;

        public DefaultButtonRenderer(Context context) : base(context)
        {
            _context = context ?? throw new ArgumentNullException(nameof(context));
        }

        protected override void OnElementChanged(ElementChangedEventArgs<global::Xamarin.Forms.Button> e)
        {
            base.OnElementChanged(e);

            if (e.NewElement is DefaultButton defaultButton)
            {
                UpdateStyle(defaultButton);
            }
        }

        protected override void OnElementPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            base.OnElementPropertyChanged(sender, e);

            // Property names are compared as plain strings, so a BackgroundColor change also
            // reruns UpdateStyle even though only the text color is written.
            if (e.PropertyName.Equals("BackgroundColor") || e.PropertyName.Equals("TextColor"))
            {
                if (sender is DefaultButton defaultButton)
                    this.UpdateStyle(defaultButton);
            }
        }

        private void UpdateStyle(DefaultButton defaultButton)
        {
            if (Control == null || defaultButton.EnabledStyle == null || defaultButton.DisabledStyle == null)
                return;

            Control.SetTextColor(defaultButton.TextColor.ToAndroid());
            Control.SetAllCaps(false);
            Control.Text = Control.Text; // CRITICAL: Update the TextView to refresh the size of the button
        }
    }
}
