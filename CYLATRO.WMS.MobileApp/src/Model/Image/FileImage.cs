/*
 * Pairs raw image bytes with a file path.
 */
namespace CYLATRO.WMS.MobileApp.Model.Image;

public class FileImage
{
    public byte[] Bild { get; set; }
    public string Path { get; set; }
}
