/*
 * Builds a DTO that carries only the package's identity: the numeric Key is wrapped in a new
 * LieferAvisPaketKey, so even 0 produces a key object.
 */
using CYLATRO.WMS.Mobile.Contracts.Keys;
using CYLATRO.WMS.Mobile.Contracts.TransferObjects.LieferAvis;

namespace CYLATRO.WMS.MobileApp.Model.Mappings.LieferAvis
{
    public static class LieferAvisPaketExtensions
    {
        public static MobileLieferAvisPaketDto Map(this Model.LieferAvis.LieferAvisPaket source)
        {           
            return new MobileLieferAvisPaketDto
            {
                LieferAvisPaketKey = new LieferAvisPaketKey(source.Key)
            };
        }
    }
}
