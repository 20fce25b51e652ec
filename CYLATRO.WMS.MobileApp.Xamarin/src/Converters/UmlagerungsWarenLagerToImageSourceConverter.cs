/*
 * Chooses an embedded PNG image for an UmlagerungsWarenLager according to its LagerTyp. Each of
 * the three handled types maps to an image name, which is spliced into the Resources path and
 * loaded from the executing assembly. An unknown type, input of any other type, or a failed load
 * returns null.
 */
using CYLATRO.WMS.MobileApp.Model.WarenLager;
using System;
using System.Globalization;
using System.Reflection;
using Xamarin.Forms;

namespace CYLATRO.WMS.MobileApp.Xamarin.Converters
{
    public class UmlagerungsWarenLagerToImageSourceConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value is UmlagerungsWarenLager warenLager)
            {
                string imgName, imgResource;

                switch (warenLager.LagerTyp)
                {
                    case UmlagerungsWarenLager.WarenLagerTyp.StandartLager:
                        imgName = "standardlager";
                        break;
                    case UmlagerungsWarenLager.WarenLagerTyp.WmsLager:
                        imgName = "wmslager";
                        break;
                    case UmlagerungsWarenLager.WarenLagerTyp.FbaLager:
                        imgName = "Amazon";
                        break;
                    // Returning null here skips the resource lookup entirely for any other
                    // warehouse type.
                    default:
                        return null;
                }
                // A WmsLager resolves to "...Resources.wmslager.png". The FBA name keeps its
                // capital letter, so each name must match the embedded resource's casing exactly
                // as written.
                imgResource = $"CYLATRO.WMS.MobileApp.Xamarin.Resources.{imgName}.png";
                try
                {
                    return ImageSource.FromResource(imgResource, Assembly.GetExecutingAssembly());
                }
                catch (Exception)
                {
                }
            }

            return null;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
