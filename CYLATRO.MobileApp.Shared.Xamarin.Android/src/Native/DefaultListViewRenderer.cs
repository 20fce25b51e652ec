/*
 * Registers a renderer for every Xamarin.Forms ListView in the app; it adds nothing to
 * ListViewRenderer, and OnElementChanged only forwards to the base.
 */
using Android.Content;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;

[assembly: ExportRenderer(typeof(ListView), typeof(CYLATRO.MobileApp.Shared.Xamarin.Android.Native.DefaultListViewRenderer))]
namespace CYLATRO.MobileApp.Shared.Xamarin.Android.Native;

public class DefaultListViewRenderer : ListViewRenderer
{
    public DefaultListViewRenderer(Context context) : base(context)
    {

    }

    protected override void OnElementChanged(ElementChangedEventArgs<ListView> e)
    {
        base.OnElementChanged(e); //Allow normal behavior to happen first.
    }
}
