/*
 * Maps a MobileLieferAvisPaketDto to a LieferAvisPaket that holds only its Key; a missing
 * LieferAvisPaketKey becomes 0.
 */
using CYLATRO.WMS.Mobile.Contracts.TransferObjects.LieferAvis;

namespace CYLATRO.WMS.MobileApp.Model.Mappings.LieferAvis
{
    public static class MobileLieferAvisPaketDtoExtensions
    {
        public static Model.LieferAvis.LieferAvisPaket Map(this MobileLieferAvisPaketDto source)
        {           
            return new Model.LieferAvis.LieferAvisPaket
            {
                Key = source.LieferAvisPaketKey?.kLieferAvisPaket ?? 0
            };
        }
    }
}
