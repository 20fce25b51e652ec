using CYLATRO.MobileApp.Shared.Core;
using System.Reflection;

namespace CYLATRO.MobileApp.Shared.Xamarin
{
    /// <summary>
    /// Base of the platform application infos of Xamarin apps.
    /// </summary>
    public abstract class XamarinApplicationInfo : BaseApplicationInfo
    {
        /// <summary>
        /// The assembly of the Xamarin.Forms app, which holds the app's embedded resources.
        /// </summary>
        protected virtual Assembly GetXamarinAppAssembly()
        {
            return GetType().Assembly;
        }

        /// <summary>
        /// Name prefix of the embedded resources in <see cref="GetXamarinAppAssembly"/>.
        /// </summary>
        protected virtual string GetEmbeddedResourcePrefix()
        {
            return GetXamarinAppAssembly().GetName().Name + ".Resources";
        }
    }
}
