using CYLATRO.MobileApp.Shared.Core;

namespace CYLATRO.WMS.MobileApp.Service.Requests.Umlagerung
{
	/// <summary>
	/// Adds no members; a distinct type for the target-bin flow that keeps the collective move
	/// logic.
	/// </summary>
	public class UmlagerungAufZielPlatzServiceRequest : UmlagerungServiceRequest, IUmlagerungAufZielPlatzServiceRequest
    {
        #region Constructors

        public UmlagerungAufZielPlatzServiceRequest(IServiceProvider serviceProvider) : base(serviceProvider)
        {
        }

        #endregion
    }
}
