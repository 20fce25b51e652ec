/*
 * Asks the picklist service to repack from one box into another on a picking cart and returns the
 * resulting PickDaten. The three ids are read only when FetchObjectAsync runs, so they must be set
 * beforehand.
 */
using CYLATRO.MobileApp.Shared.Core;
using CYLATRO.MobileApp.Shared.Core.Service.Requests;
using CYLATRO.WMS.MobileApp.Data.Services;
using CYLATRO.WMS.MobileApp.Model.Picklisten;
using System.Threading.Tasks;

namespace CYLATRO.WMS.MobileApp.Service.Requests.RollendeKommissionierung
{
    public class BoxenUmpackenServiceRequest : ServiceObjectRequest<PickDaten>, IBoxenUmpackenServiceRequest
    {
        #region Constructors

        public BoxenUmpackenServiceRequest(IServiceProvider serviceProvider) : base(serviceProvider)
        {
        }

        #endregion

        #region Properties
        public int KommissionierwagenId { get; set; }

        public int SourceBoxId { get; set; }

        public int TargetBoxId { get; set; }
        #endregion

        #region Methods

        protected override async Task<PickDaten> FetchObjectAsync()
        {
            // Because this method awaits, a failing GetService call ends up in the returned task
            // instead of being thrown synchronously.
            return await this.GetService<IPicklisteService>().BoxenUmpackenAsync(this.CancellationTokenSource.Token, this.KommissionierwagenId, this.SourceBoxId, this.TargetBoxId);
        }

        #endregion
    }
}
