/*
 * Image sizes for loading: Preview is 0 and Full is 1, numbered implicitly.
 */
namespace CYLATRO.WMS.MobileApp.Model.Image;

public enum ImageSize
{
    Preview,

    Full,
}
