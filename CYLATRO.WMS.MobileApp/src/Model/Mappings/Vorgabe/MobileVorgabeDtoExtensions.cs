/*
 * Maps a default-location transfer object to the app model and splits its composite key into
 * separate ids.
 */
using CYLATRO.WMS.Mobile.Contracts.TransferObjects.Vorgabe;
using CYLATRO.WMS.MobileApp.Model.Vorgabe;
using CYLATRO.WMS.MobileApp.Model.Mappings.WarenLagerBereich;

namespace CYLATRO.WMS.MobileApp.Model.Mappings.Vorgabe
{
    public static class MobileVorgabeDtoExtensions
    {
        public static MobileApp.Model.Vorgabe.Vorgabe Map(this MobileVorgabeDto source)
        {
            return new MobileApp.Model.Vorgabe.Vorgabe
            {
                LagerPlatzName = source.LagerPlatzName,
                LagerBereich = source.LagerBereich?.Map(),
                ArtikelKey = source.Key?.kArtikel ?? 0,
                WarenlagerKey = source.Key?.kWarenlager ?? 0
            };
        }
    }
}
