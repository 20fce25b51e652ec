/*
 * Reverses MobileVorgabeDtoExtensions and turns the app's default location back into its transfer
 * object.
 */
using CYLATRO.WMS.Mobile.Contracts.Keys;
using CYLATRO.WMS.Mobile.Contracts.TransferObjects.Vorgabe;
using CYLATRO.WMS.MobileApp.Model.Mappings.WarenLagerBereich;

namespace CYLATRO.WMS.MobileApp.Model.Mappings.Vorgabe
{
    public static class VorgabeExtensions
    {
        public static MobileVorgabeDto Map(this MobileApp.Model.Vorgabe.Vorgabe source)
        {
            return new MobileVorgabeDto
            {
                LagerPlatzName = source.LagerPlatzName,
                LagerBereich = source.LagerBereich?.Map(),
                Key = new CYLATRO.WMS.Mobile.Contracts.Keys.VorgabePlatzKey(source.WarenlagerKey, source.ArtikelKey)
            };
        }
    }
}
