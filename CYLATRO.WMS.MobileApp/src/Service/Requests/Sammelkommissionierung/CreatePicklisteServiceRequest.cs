/*
 * Creates a Sammelkommissionierung picklist from a template for an order through the picklist
 * service and returns its PickDaten.
 */
using CYLATRO.MobileApp.Shared.Core;
using CYLATRO.MobileApp.Shared.Core.Service.Requests;
using CYLATRO.WMS.MobileApp.Data.Services;
using CYLATRO.WMS.MobileApp.Model.Picklisten;
using CYLATRO.WMS.MobileApp.Model.WarenBuchung;
using System.Threading.Tasks;

namespace CYLATRO.WMS.MobileApp.Service.Requests.Sammelkommissionierung
{
    /// <summary>
    /// Same simple name as the cart-based request; the namespace separates them.
    /// </summary>
    public class CreatePicklisteServiceRequest : ServiceObjectRequest<PickDaten>, ICreatePicklisteServiceRequest
    {

        #region Constructors

        public CreatePicklisteServiceRequest(IServiceProvider serviceProvider) : base(serviceProvider)
        {
        }

        #endregion

        #region Properties
        public int PicklistenVorlageId { get; set; }

        public int AuftragId { get; set; }

        #endregion

        #region Methods

        protected override async Task<PickDaten> FetchObjectAsync()
        {
            // RequestId sits between the template id and AuftragId here, whereas the
            // RollendeKommissionierung request passes it last; keep this order when changing the
            // call.
            return await this.GetService<IPicklisteService>().CreatePicklisteAsync(this.CancellationTokenSource.Token, this.PicklistenVorlageId, this.RequestId, this.AuftragId);
        }

        #endregion

    }
}
