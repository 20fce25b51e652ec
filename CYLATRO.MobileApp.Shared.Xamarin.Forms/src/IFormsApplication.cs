using Xamarin.Forms;

namespace CYLATRO.MobileApp.Shared.Xamarin
{
    /// <summary>
    /// The Xamarin.Forms application as the presenters see it: its root page, and the navigation
    /// and flyout pages the ViewModelContainerPresenter builds and keeps here.
    /// </summary>
    public interface IFormsApplication
    {
        Page MainPage { get; set; }

        NavigationPage NavigationPage { get; set; }

        FlyoutPage FlyoutPage { get; set; }
    }
}
