/*
 * Creates a picklist from a template for one picking cart through the picklist service and returns
 * its PickDaten. Both ids must be set before the base request runs FetchObjectAsync, and the
 * inherited RequestId is passed as the last argument.
 */
using CYLATRO.MobileApp.Shared.Core;
using CYLATRO.MobileApp.Shared.Core.Service.Requests;
using CYLATRO.WMS.MobileApp.Data.Services;
using CYLATRO.WMS.MobileApp.Model.Picklisten;
using System.Threading.Tasks;

namespace CYLATRO.WMS.MobileApp.Service.Requests.RollendeKommissionierung
{
    /// <summary>
    /// Shares its simple name with the Sammelkommissionierung request; only the namespace tells
    /// them apart.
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

        public int KommissionierwagenId { get; set; }

        #endregion

        #region Methods

        protected override async Task<PickDaten> FetchObjectAsync()
        {
            return await this.GetService<IPicklisteService>().CreateRollendeKommissionierungPicklisteAsync(this.CancellationTokenSource.Token, this.PicklistenVorlageId, this.KommissionierwagenId, this.RequestId);
        }

        #endregion

    }
}
