/*
 * Same as PlatzUmlagerungServiceRequest apart from the interface, giving target-place relocation
 * its own type over the base's properties and call.
 */
using CYLATRO.MobileApp.Shared.Core;
using CYLATRO.WMS.MobileApp.Model.WarenBuchung;

namespace CYLATRO.WMS.MobileApp.Service.Requests.Umlagerung
{
    public class PlatzUmlagerungAufZielPlatzServiceRequest : PlatzUmlagerungServiceRequest, IPlatzUmlagerungAufZielPlatzServiceRequest
    {
        #region Constructors

        public PlatzUmlagerungAufZielPlatzServiceRequest(IServiceProvider serviceProvider) : base(serviceProvider)
        {
        }

        #endregion
    }
}
