using CYLATRO.MobileApp.Shared.Core;

namespace CYLATRO.WMS.MobileApp.Service.Requests.Umlagerung
{
	/// <summary>
	/// Adds no members; lets the umlagerungs-platz flow resolve its own type while reusing the
	/// collective move logic.
	/// </summary>
	public class UmlagerungAufUmlagerungsPlatzServiceRequest : UmlagerungServiceRequest, IUmlagerungAufUmlagerungsPlatzServiceRequest
    {
        #region Constructors

        public UmlagerungAufUmlagerungsPlatzServiceRequest(IServiceProvider serviceProvider) : base(serviceProvider)
        {
        }

        #endregion
    }
}
