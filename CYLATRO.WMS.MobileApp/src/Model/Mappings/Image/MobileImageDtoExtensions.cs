/*
 * Maps a MobileImageDto into the app's Image model, copying Bild, Breite and Hoehe.
 */
using CYLATRO.WMS.MobileApp.Model.Image;
using CYLATRO.WMS.Mobile.Contracts.TransferObjects.Image;

namespace CYLATRO.WMS.MobileApp.Model.Mappings.Image
{
    public static class MobileImageDtoExtensions
    {
        public static Model.Image.Image Map(this MobileImageDto source)
        {            
            // A missing BildKey yields Key 0, because ?. gives null and ?? substitutes 0.
            return new Model.Image.Image
            {
                Bild = source.Bild,
                Breite = source.Breite,
                Hoehe = source.Hoehe,
                Key = source.BildKey?.kBild ?? 0
            };
        }
    }
}
