/*
 * Turns a return transfer object into the app's Retoure model with its key and return number; a
 * missing RetoureKey gives Key 0.
 */
using CYLATRO.WMS.MobileApp.Model.Auftrag;
using CYLATRO.WMS.Mobile.Contracts.TransferObjects.Retoure;
using Target = CYLATRO.WMS.MobileApp.Model.Auftrag.Retoure;

namespace CYLATRO.WMS.MobileApp.Model.Mappings.WarenBuchung
{
    public static class MobileRetoureDtoExtensions
    {
        public static Target Map(this MobileRetoureDto source)
        {
            return new Target
            {
                Key = source.RetoureKey?.kRmRetoure ?? 0,
                RetourenNr = source.RetoureNr
            };
        }
    }
}
