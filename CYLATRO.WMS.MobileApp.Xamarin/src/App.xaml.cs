/*
 * Exposes the Xamarin.Forms application's main page through IFormsApplication by forwarding reads
 * and writes to the base Application.MainPage.
 */
using CYLATRO.MobileApp.Shared.Core;
using CYLATRO.MobileApp.Shared.Xamarin;
using CYLATRO.WMS.MobileApp.Core;
using CYLATRO.WMS.MobileApp.Resx;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CYLATRO.WMS.MobileApp.Xamarin
{
    public partial class App : Application, IMobileClientConsumer, IFormsApplication
    {
		Page IFormsApplication.MainPage { get => base.MainPage; set => base.MainPage = value; }
	}
}
