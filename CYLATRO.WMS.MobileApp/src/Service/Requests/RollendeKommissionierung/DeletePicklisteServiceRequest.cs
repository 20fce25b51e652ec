/*
 * Removes the picklist held by one picking cart through the picklist service. As a plain
 * ServiceRequest it yields no object; the caller sees only the returned task.
 */
using CYLATRO.MobileApp.Shared.Core;
using CYLATRO.MobileApp.Shared.Core.Service.Requests;
using CYLATRO.WMS.MobileApp.Data.Services;
using System.Threading.Tasks;

namespace CYLATRO.WMS.MobileApp.Service.Requests.RollendeKommissionierung
{
    public class DeletePicklisteServiceRequest : ServiceRequest, IDeletePicklisteServiceRequest
    {
        #region Constructors

        public DeletePicklisteServiceRequest(IServiceProvider serviceProvider) : base(serviceProvider)
        {
        }

        #endregion

        #region Properties

        public int KommissionierwagenId { get; set; }

        #endregion

        #region Methods

        protected override Task FetchDataAsync()
        {
            // Keyed by cart id, not by picklist id as in the Sammelkommissionierung delete.
            return this.GetService<IPicklisteService>().DeletePicklisteFromKommissionierwagenAsync(this.CancellationTokenSource.Token, this.KommissionierwagenId);
        }

        #endregion
    }

}
