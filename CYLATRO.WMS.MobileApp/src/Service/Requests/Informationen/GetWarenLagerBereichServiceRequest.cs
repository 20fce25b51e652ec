using System.Collections.Generic;
using System.Threading.Tasks;

using CYLATRO.MobileApp.Shared.Core;
using CYLATRO.MobileApp.Shared.Core.Service.Requests;
using CYLATRO.WMS.MobileApp.Data.Services;
using CYLATRO.WMS.MobileApp.Model.WarenLagerBereich;

namespace CYLATRO.WMS.MobileApp.Service.Requests.Informationen
{
    /// <inheritdoc cref="IGetWarenLagerBereichServiceRequest" />
    public class GetWarenLagerBereichServiceRequest : ServiceListRequest<WarenLagerBereich>, IGetWarenLagerBereichServiceRequest
    {
        /// <inheritdoc />
        public GetWarenLagerBereichServiceRequest(IServiceProvider serviceProvider)
            : base(serviceProvider)
        {
        }

        /// <inheritdoc />
        protected override async Task<List<WarenLagerBereich>> FetchListAsync(int offset, int limit)
            => await GetService<IWarenLagerBereichService>().GetAllLagerBereicheAsync(CancellationTokenSource.Token);
    }
}
