/*
 * Adds nothing to PlatzUmlagerungServiceRequest beyond its own interface, so relocating onto the
 * relocation place uses the base's properties and service call unchanged.
 */
using CYLATRO.MobileApp.Shared.Core;
using CYLATRO.WMS.MobileApp.Model.WarenBuchung;

namespace CYLATRO.WMS.MobileApp.Service.Requests.Umlagerung
{
    public class PlatzUmlagerungAufUmlagerungsPlatzServiceRequest : PlatzUmlagerungServiceRequest, IPlatzUmlagerungAufUmlagerungsPlatzServiceRequest
    {
        #region Constructors

        public PlatzUmlagerungAufUmlagerungsPlatzServiceRequest(IServiceProvider serviceProvider) : base(serviceProvider)
        {
        }

        #endregion
    }
}
