/*
 * Gives a Layout whose Style is the DefaultPickExpanderContentStyle resource the bordered entry
 * background drawable, on API levels above 22 only; other layouts keep the default look.
 */
using Android.Content;
using Android.OS;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;

namespace CYLATRO.WMS.MobileApp.Xamarin.Android.Native
{
    public class ExpanderBackgroundRenderer : VisualElementRenderer<Layout>
    {
        public ExpanderBackgroundRenderer(Context context) : base(context)
        {
        }

        protected override void OnElementChanged(ElementChangedEventArgs<Layout> e)
        {
            base.OnElementChanged(e);

            if (e.NewElement == null) return;

            // Compared by reference, so only that exact style instance matches.
            if (e.NewElement.Style == Application.Current.Resources["DefaultPickExpanderContentStyle"])
            {
                if ((int) Build.VERSION.SdkInt > 22)
                    SetBackgroundResource(Resource.Drawable.EntryBorderedBackground);
            }
        }
    }
}
