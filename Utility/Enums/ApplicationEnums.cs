/*
 * Application kinds that can be signalled, and image encodings.
 */
namespace Utility.Enums
{
    public enum ApplicationType
    {
        SURELOCK,
        SUREVIDEO
    }
    public enum ImageType
    {
        JPEG,
        PNG,
        WEBP
    }
}
