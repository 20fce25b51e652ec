/*
 * Keyed image with bytes, width and height, plus a fixed PlaceholderImage string constant.
 */
namespace CYLATRO.WMS.MobileApp.Model.Image;

public class Image : KeyObject
{
    public const string PlaceholderImage = "R0lGODlhAQABAAAAACwAAAAAAQABAAA=";

    public byte[] Bild { get; set; }
    public int Breite { get; set; }
    public int Hoehe { get; set; }
}
