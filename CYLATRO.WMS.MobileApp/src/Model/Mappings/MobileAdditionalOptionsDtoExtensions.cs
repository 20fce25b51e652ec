/*
 * Converts a MobileAdditionalOptionsDto into the app's AdditionalOptions, sending each workflow
 * event and print template set through its own Map extension.
 */
using CYLATRO.WMS.Mobile.Contracts.TransferObjects;
using CYLATRO.WMS.MobileApp.Model.Drucken;
using CYLATRO.WMS.MobileApp.Model.Mappings.Drucken;
using System.Linq;

namespace CYLATRO.WMS.MobileApp.Model.Mappings
{
    public static class MobileAdditionalOptionsDtoExtensions
    {
        public static AdditionalOptions Map(this MobileAdditionalOptionsDto source)
        {
            // A null list in the DTO stays null in the result rather than becoming empty, because
            // ?. skips both Select and ToList.
            return new AdditionalOptions()
            {
                WorkflowEvents = source
                    .WorkflowEvents?
                    .Select(item => item.Map())
                    .ToList(),
                DruckVorlagenSets = source
                    .DruckVorlagenSets?
                    .Select(item => item.Map())
                    .ToList()
            };
        }
    }
}
