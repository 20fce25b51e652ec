/*
 * Converts an article error from a result transfer object into the app's ArtikelError.
 */
using CYLATRO.WMS.Mobile.Contracts.TransferObjects.Result;
using CYLATRO.WMS.MobileApp.Model.Result;

namespace CYLATRO.WMS.MobileApp.Model.Mappings.Result
{
    public static class MobileArtikelErrorDtoExtensions
    {
        public static MobileApp.Model.Result.ArtikelError Map(this MobileArtikelErrorDto source)
        {
            return new MobileApp.Model.Result.ArtikelError
            {
                ListIndex = source.ListIndex,
                ErrorRessource = source.ErrorRessource,
                ErrorText = source.ErrorText,
                Key = source.ArtikelKey?.kArtikel ?? 0
            };
        }
    }
}
