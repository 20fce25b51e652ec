/*
 * Turns a Xamarin.Forms Color into an uppercase "#RRGGBB" string without alpha, and builds a
 * one-entry map from a given color string to that hex, or an empty map when inactive.
 */
using System.Collections.Generic;
using Xamarin.Forms;

namespace CYLATRO.WMS.MobileApp.Xamarin.CustomControls
{
    public static class ColorController
    {
        public static string GetHexString(this Color color)
        {
            // Channels are 0–1 doubles; multiplying by 255 and truncating gives 0–255, so 0.5
            // becomes 127 (7F).
            var redValue = (int)(color.R * 255);
            var greenValue = (int)(color.G * 255);
            var blueValue = (int)(color.B * 255);

            return string.Format("#{0:X2}{1:X2}{2:X2}", redValue, greenValue, blueValue);
        }

        public static Dictionary<string, string> GetStringMap(string oldColor, Color activeColor, bool isActive = true)
        {
            var dictionary = new Dictionary<string, string>();
            if (isActive)
            {
                dictionary.Add(oldColor, GetHexString(activeColor));
            }

            return dictionary;
        }
    }
}
