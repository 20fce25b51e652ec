using System.Threading.Tasks;

using CYLATRO.MobileApp.Shared.Core;
using CYLATRO.MobileApp.Shared.Core.Service.Requests;
using CYLATRO.WMS.MobileApp.Data.Services;
using CYLATRO.WMS.MobileApp.Model.WarenLagerPlatz;

namespace CYLATRO.WMS.MobileApp.Service.Requests.Informationen
{
    /// <inheritdoc cref="IGetLagerPlatzById" />
    public class GetLagerPlatzById : ServiceObjectRequest<WarenLagerPlatzAllInfo>, IGetLagerPlatzById
    {
        /// <inheritdoc />
        public GetLagerPlatzById(IServiceProvider serviceProvider)
            : base(serviceProvider)
        {
        }

        /// <inheritdoc />
        public int LagerPlatzId { get; set; }

        /// <inheritdoc />
        protected override async Task<WarenLagerPlatzAllInfo> FetchObjectAsync()
            => await GetService<ILagerPlatzService>().GetLagerPlatzByIdAsync(CancellationTokenSource.Token, LagerPlatzId);
    }
}
