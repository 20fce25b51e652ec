/*
 * Sends a subset cut for one storage place to the goods booking service and returns the
 * SubsetSplitSuccessfull it reports.
 */
using CYLATRO.MobileApp.Shared.Core;
using CYLATRO.MobileApp.Shared.Core.Service.Requests;
using CYLATRO.WMS.MobileApp.Data.Services;
using CYLATRO.WMS.MobileApp.Model.WarenBuchung;
using System.Threading.Tasks;

namespace CYLATRO.WMS.MobileApp.Service.Requests.Teilmengen
{
    public class TeilmengenZuschnittServiceRequest : ServiceObjectRequest<SubsetSplitSuccessfull>, ITeilmengenZuschnittServiceRequest
    {
        #region Constructors

        public TeilmengenZuschnittServiceRequest(IServiceProvider serviceProvider) : base(serviceProvider)
        {
        }

        #endregion

        #region Properties

        public int LagerPlatzId { get; set; }

        public SubsetSplit Zuschnitt { get; set; }

        #endregion

        #region Methods

        protected override async Task<SubsetSplitSuccessfull> FetchObjectAsync()
        {
            // Zuschnitt describes the cut and is passed on without any check here. The inherited
            // RequestId is appended last, as in the relocation requests.
            return await this.GetService<IWarenBuchungService>().TeilmengeZuschneidenAsync(this.CancellationTokenSource.Token, this.LagerPlatzId, this.Zuschnitt, this.RequestId);
        }

        #endregion
    }
}
