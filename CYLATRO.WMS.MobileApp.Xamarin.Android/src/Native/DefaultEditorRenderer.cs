/*
 * Renders DefaultEditor elements on Android with a bordered background that follows focus.
 * OnElementChanged moves the FocusChange handler onto the current native control, then applies the
 * text color and the border with padding. Later property changes and every focus change redraw
 * only the border through the NativeBoxRenderer extensions. That way the border color switches
 * between its focused and unfocused values.
 */
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Views;
using CYLATRO.WMS.MobileApp.Xamarin.CustomControls;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;

[assembly: ExportRenderer(typeof(DefaultEditor), typeof(CYLATRO.WMS.MobileApp.Xamarin.Android.Native.DefaultEditorRenderer))]
namespace CYLATRO.WMS.MobileApp.Xamarin.Android.Native
{
    public class DefaultEditorRenderer : EditorRenderer
    {
        public DefaultEditorRenderer(Context context) : base(context)
        {
        }

        protected override void OnElementChanged(ElementChangedEventArgs<Editor> e)
        {
            // Runs before the base call so the handler is removed from the control as it was, then
            // re-added once afterwards, so repeated element changes don't stack duplicate focus
            // callbacks.
            UnsubscribeFromEvents();

            base.OnElementChanged(e);

            SubscribeToEvents();

            if (e.NewElement is DefaultEditor defaultEditor)
            {
                UpdateTextColor(defaultEditor);
                this.SetBorderBackgroud(defaultEditor);
            }
        }

        protected override void OnElementPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            base.OnElementPropertyChanged(sender, e);

            if (!(sender is DefaultEditor defaultEditor)) return;

            if (e.PropertyName == Picker.TextColorProperty.PropertyName)
                UpdateTextColor(defaultEditor);

            if (e.PropertyName == VisualElement.BackgroundColorProperty.PropertyName)
                this.UpdateBorderBackgroud(defaultEditor);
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
            if (Element is DefaultEditor defaultEditor)
                this.UpdateBorderBackgroud(defaultEditor);
        }

        private void UpdateTextColor(Editor defaultEditor)
        {
            if (Control == null) return;

            // Only below API level 21 is the native background tinted with the text color; on 21
            // and above this method changes nothing.
            if ((int)Build.VERSION.SdkInt < 21)
            {
                var filter = PorterDuff.Mode.SrcAtop;
                if (filter != null)
                    Control.Background?.SetColorFilter(defaultEditor.TextColor.ToAndroid(), filter);
            }
        }
    }
}
