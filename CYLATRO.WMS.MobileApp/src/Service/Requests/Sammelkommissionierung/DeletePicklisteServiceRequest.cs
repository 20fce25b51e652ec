/*
 * Deletes a picklist by its id through the picklist service and yields no object. PicklistenId
 * must be set first, otherwise 0 is sent.
 */
using CYLATRO.MobileApp.Shared.Core;
using CYLATRO.MobileApp.Shared.Core.Service.Requests;
using CYLATRO.WMS.MobileApp.Data.Services;
using System.Threading.Tasks;

namespace CYLATRO.WMS.MobileApp.Service.Requests.Sammelkommissionierung
{
    /// <summary>
    /// Counterpart of the RollendeKommissionierung delete, which targets a cart id instead of a
    /// picklist id.
    /// </summary>
    public class DeletePicklisteServiceRequest : ServiceRequest, IDeletePicklisteServiceRequest
    {
        #region Constructors

        public DeletePicklisteServiceRequest(IServiceProvider serviceProvider) : base(serviceProvider)
        {
        }

        #endregion

        #region Properties

        public int PicklistenId { get; set; }

        #endregion

        #region Methods

        protected override Task FetchDataAsync()
        {
            return this.GetService<IPicklisteService>().DeletePicklisteAsync(this.CancellationTokenSource.Token, this.PicklistenId);
        }

        #endregion
    }

}
