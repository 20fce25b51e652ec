using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;
using System.Resources;

namespace CYLATRO.WMS.MobileApp.Xamarin.Properties
{
    [GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "16.0.0.0")]
    [DebuggerNonUserCode]
    internal class TelerikResources
    {
        private static ResourceManager resourceMan;

        private static CultureInfo resourceCulture;

        internal TelerikResources()
        {
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        internal static ResourceManager ResourceManager
        {
            get
            {
                if (resourceMan == null)
                {
                    resourceMan = new ResourceManager("CYLATRO.WMS.MobileApp.Xamarin.Properties.TelerikResources", typeof(TelerikResources).Assembly);
                }

                return resourceMan;
            }
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        internal static CultureInfo Culture
        {
            get => resourceCulture;
            set => resourceCulture = value;
        }

        internal static string ImageEditor_Crop => ResourceManager.GetString("ImageEditor_Crop", resourceCulture);

        internal static string ImageEditor_Free => ResourceManager.GetString("ImageEditor_Free", resourceCulture);

        internal static string ImageEditor_Original => ResourceManager.GetString("ImageEditor_Original", resourceCulture);

        internal static string ImageEditor_Resize => ResourceManager.GetString("ImageEditor_Resize", resourceCulture);

        internal static string ImageEditor_Square => ResourceManager.GetString("ImageEditor_Square", resourceCulture);
    }
}
