using System.Threading.Tasks;

using CYLATRO.MobileApp.Shared.Core;
using CYLATRO.MobileApp.Shared.Core.Service.Requests;
using CYLATRO.WMS.MobileApp.Data.Services;
using CYLATRO.WMS.MobileApp.Model.Inventur;

namespace CYLATRO.WMS.MobileApp.Service.Requests.Inventur
{
    /// <inheritdoc cref="ISelectLagerPlatzServiceRequest" />
    public class SelectLagerPlatzServiceRequest : ServiceObjectRequest<LagerPlatzInventurDaten>, ISelectLagerPlatzServiceRequest
    {
        /// <inheritdoc />
        public SelectLagerPlatzServiceRequest(IServiceProvider serviceProvider)
            : base(serviceProvider)
        {
        }

        /// <inheritdoc />
        public int InventurId { get; set; }

        /// <inheritdoc />
        public string LagerPlatzName { get; set; }

        /// <inheritdoc />
        protected override Task<LagerPlatzInventurDaten> FetchObjectAsync()

            => GetService<IInventurService>().SelectLagerPlatzAsync(CancellationTokenSource.Token, InventurId, LagerPlatzName);
    }
}
