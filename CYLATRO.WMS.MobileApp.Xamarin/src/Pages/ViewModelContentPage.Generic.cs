namespace CYLATRO.WMS.MobileApp.Xamarin.Pages
{
    /// <summary>
    /// ViewModelContentPage for pages whose XAML names their view model type (x:TypeArguments).
    /// </summary>
    public class ViewModelContentPage<TViewModel> : ViewModelContentPage
        where TViewModel : class
    {
    }
}
