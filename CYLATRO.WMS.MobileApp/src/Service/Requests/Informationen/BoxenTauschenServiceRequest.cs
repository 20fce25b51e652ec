using System.Threading.Tasks;

using CYLATRO.MobileApp.Shared.Core;
using CYLATRO.MobileApp.Shared.Core.Service.Requests;
using CYLATRO.WMS.MobileApp.Data.Services;
using CYLATRO.WMS.MobileApp.Model.Result;

namespace CYLATRO.WMS.MobileApp.Service.Requests.Informationen
{
    /// <inheritdoc cref="IBoxenTauschenServiceRequest" />
    public class BoxenTauschenServiceRequest : ServiceObjectRequest<BoxenTauschenResult>, IBoxenTauschenServiceRequest
    {
        /// <inheritdoc />
        public BoxenTauschenServiceRequest(IServiceProvider serviceProvider)
            : base(serviceProvider)
        {
        }

        /// <inheritdoc />
        protected override async Task<BoxenTauschenResult> FetchObjectAsync()
            => await GetService<IBoxPlatzService>().BoxenTauschenAsync(CancellationTokenSource.Token, FirstBoxId, SecondBoxId);

        /// <inheritdoc />
        public int FirstBoxId { get; set; }

        /// <inheritdoc />
        public int SecondBoxId { get; set; }


    }
}
