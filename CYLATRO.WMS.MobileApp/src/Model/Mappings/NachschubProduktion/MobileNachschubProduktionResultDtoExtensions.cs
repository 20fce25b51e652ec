/*
 * Turns a replenishment result into the list of its mapped positions, which is what callers work
 * with.
 */
using CYLATRO.WMS.MobileApp.Model.Picklisten.Nachschub;
using CYLATRO.WMS.Mobile.Contracts.TransferObjects.Picklisten.Nachschub;
using System.Linq;

namespace CYLATRO.WMS.MobileApp.Model.Mappings.NachschubProduktion
{
    public static class MobileNachschubProduktionResultDtoExtensions
    {
        public static System.Collections.Generic.List<NachschubProduktionArtikel> Map(this MobileNachschubProduktionResultDto source)
        {
            // If the DTO has no positions, the result is null rather than an empty list, so
            // callers must check for null.
            return source.Positionen?.Select(p => p.Map()).ToList();
        }
    }
}
