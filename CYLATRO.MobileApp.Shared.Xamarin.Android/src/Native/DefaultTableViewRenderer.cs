/*
 * Registers a renderer for all Xamarin.Forms TableView controls that behaves exactly like the
 * stock TableViewRenderer.
 */
using Android.Content;
using Xamarin.Forms.Platform.Android;

[assembly: Xamarin.Forms.ExportRenderer(typeof(Xamarin.Forms.TableView), typeof(CYLATRO.MobileApp.Shared.Xamarin.Android.Native.DefaultTableViewRenderer))]
namespace CYLATRO.MobileApp.Shared.Xamarin.Android.Native;

public class DefaultTableViewRenderer : TableViewRenderer
{
    public DefaultTableViewRenderer(Context context) : base(context)
    {

    }
}
