/*
 * Builds the MobileFileImageDto for a FileImage.
 */
using CYLATRO.WMS.MobileApp.Model.Image;
using CYLATRO.WMS.Mobile.Contracts.TransferObjects.Image;

namespace CYLATRO.WMS.MobileApp.Model.Mappings.Image
{
    public static class FileImageExtensions
    {
        public static MobileFileImageDto Map(this FileImage source)
        {            
            // The DTO's Name is filled from the model's Path, not from a name field; Bild is
            // passed through unchanged.
            return new MobileFileImageDto
            {
                Name = source.Path,
                Bild = source.Bild
            };
        }
    }
}
