/*
 * Builds the app's production replenishment box from its transfer object in two stages. The DTO is
 * first mapped as a plain box place, and those values are copied onto a new box. Then the order,
 * quantity and target-area data are added.
 */
using System.Linq;
using CYLATRO.WMS.MobileApp.Model.BoxPlatz;
using CYLATRO.WMS.MobileApp.Model.Mappings.BoxPlatz;
using CYLATRO.WMS.MobileApp.Model.Picklisten.Nachschub;
using CYLATRO.WMS.Mobile.Contracts.TransferObjects.Picklisten.Nachschub;

namespace CYLATRO.WMS.MobileApp.Model.Mappings.NachschubProduktion
{
    public static class MobileBoxForNachschubProduktionDtoExtensions
    {
        public static BoxForNachschubProduktion Map(this MobileBoxForNachschubProduktionDto source)
        {
            var boxPlatz = MobileBoxPlatzDtoExtensions.Map(source);

            var box = new BoxForNachschubProduktion();
            // The copy runs first, so the fields assigned after it take their values from the DTO,
            // whatever the copy wrote into them.
            box.AssignValuesFromObject(boxPlatz);
            box.Menge = source.Menge;
            box.AuftragKey = source.AuftragKey?.kAuftrag ?? 0;
            box.AuftragNr = source.AuftragNr;
            // A null target-area list stays null rather than becoming empty.
            box.Zielbereich = source.Zielbereich?.Select(b => b.Map()).ToList();
            return box;
        }
    }
}
