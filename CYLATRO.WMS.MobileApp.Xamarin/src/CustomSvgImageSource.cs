/*
 * Creates SVG image sources from embedded resources. On UWP it passes this assembly explicitly;
 * elsewhere it passes null. Both paths use zero width and height and forward the optional string
 * replacement map.
 */
using System.Collections.Generic;
using System.Reflection;
using FFImageLoading.Svg.Forms;
using Xamarin.Forms;

namespace CYLATRO.WMS.MobileApp.Xamarin
{
    /// <summary>
    /// <see cref="SvgImageSource"/> isn't working properly on UWP
    /// bug on Github https://github.com/luberda-molinet/FFImageLoading/issues/1384
    /// </summary>
    public static class CustomSvgImageSource
    {
        public static SvgImageSource FromResource(string resource, Dictionary<string, string> replaceStringMap = null)
        {
            if (Device.RuntimePlatform == "UWP")
            {
                var assembly = typeof(CustomSvgImageSource).GetTypeInfo().Assembly;
                return SvgImageSource.FromResource(resource, assembly, 0, 0, true, replaceStringMap);
            }
            // Only the assembly argument differs from the UWP branch; the size, flag and
            // replacement map are passed identically.
            return SvgImageSource.FromResource(resource, null, 0, 0, true, replaceStringMap);
        }
    }
}
