/*
 * Renders DefaultPicker with the shared border background and text-colour handling. When an
 * element is attached, its text colour and border background are applied. Later TextColor and
 * BackgroundColor property changes and native focus changes refresh them. The focus handler is
 * detached before base element handling and reattached afterwards, so it is not added twice.
 */
using System.ComponentModel;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Widget;
using CYLATRO.MobileApp.Shared.Xamarin.CustomControls;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using Xamarin.Forms.Platform.Android.AppCompat;

[assembly: ExportRenderer(typeof(DefaultPicker), typeof(CYLATRO.WMS.MobileApp.Xamarin.Android.Native.DefaultPickerRenderer))]
namespace CYLATRO.WMS.MobileApp.Xamarin.Android.Native
{
    public class DefaultPickerRenderer : global::Xamarin.Forms.Platform.Android.AppCompat.PickerRenderer
    {
        public DefaultPickerRenderer(Context context) : base(context)
        {
        }

        protected override void OnElementChanged(ElementChangedEventArgs<Picker> e)
        {
            UnsubscribeFromEvents();
            base.OnElementChanged(e);
            SubscribeToEvents();
            if (e.NewElement is DefaultPicker defaultPicker)
            {
                UpdateTextColor(defaultPicker);
                NativeBoxRenderer.SetBorderBackgroud(this, defaultPicker);
            }
        }

        protected override void OnElementPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Base handling runs first, so the control is already updated before the style is
            // reapplied.
            base.OnElementPropertyChanged(sender, e);
            if (sender is DefaultPicker defaultPicker)
                if (e.PropertyName == Picker.TextColorProperty.PropertyName)
                    UpdateTextColor(defaultPicker);
                else if (e.PropertyName == VisualElement.BackgroundColorProperty.PropertyName)
                    NativeBoxRenderer.UpdateBorderBackgroud(this, defaultPicker);
        }

        private void SubscribeToEvents()
        {
            if (Control == null) return;
            Control.FocusChange += EditText_FocusChange;
        }

        private void UnsubscribeFromEvents()
        {
            if (Control == null) return;
            Control.FocusChange -= EditText_FocusChange;
        }

        private void EditText_FocusChange(object sender, global::Android.Views.View.FocusChangeEventArgs e)
        {
            // The border background is refreshed on each focus change, whether focus is gained or
            // lost.
            if (Element is DefaultPicker defaultPicker) NativeBoxRenderer.UpdateBorderBackgroud(this, defaultPicker);
        }

        private void UpdateTextColor(Picker defaultPicker)
        {
            if (Control == null) return;
            // Only versions below API 21 are changed here, by tinting the background with the text
            // colour; newer versions leave the control as base set it up.
            if ((int)Build.VERSION.SdkInt < 21)
            {
                var porterDuffMode = PorterDuff.Mode.SrcAtop;
                if (porterDuffMode != null) Control.Background?.SetColorFilter(defaultPicker.TextColor.ToAndroid(), porterDuffMode);
            }
        }
    }
}
