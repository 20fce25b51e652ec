/*
 * Maps a MobileWarenLagerBereichDto to the app's WarenLagerBereich, keeping Kuerzel and unwrapping
 * the area key to a plain id.
 */
using CYLATRO.WMS.Mobile.Contracts.Keys;
using CYLATRO.WMS.Mobile.Contracts.TransferObjects.WarenLagerBereich;
using CYLATRO.WMS.MobileApp.Model.WarenLagerBereich;

namespace CYLATRO.WMS.MobileApp.Model.Mappings.WarenLagerBereich
{
    public static class MobileWarenLagerBereichDtoExtensions
    {
        /// <summary>
        /// The return type is written in full because WarenLagerBereich is also a namespace name
        /// here; a missing key gives Key 0.
        /// </summary>
        public static MobileApp.Model.WarenLagerBereich.WarenLagerBereich Map(this MobileWarenLagerBereichDto source)
            => new MobileApp.Model.WarenLagerBereich.WarenLagerBereich
            {
                Kuerzel = source.Kuerzel,
                Key = source.LagerBereichKey?.kLagerBereich ?? 0,
            };
    }
}
