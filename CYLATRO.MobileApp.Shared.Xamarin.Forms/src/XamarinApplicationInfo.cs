using CYLATRO.MobileApp.Shared.Core;

namespace CYLATRO.MobileApp.Shared.Xamarin
{
    /// <summary>
    /// Base of the platform application infos of Xamarin apps.
    /// </summary>
    public abstract class XamarinApplicationInfo : BaseApplicationInfo
    {
    }
}
