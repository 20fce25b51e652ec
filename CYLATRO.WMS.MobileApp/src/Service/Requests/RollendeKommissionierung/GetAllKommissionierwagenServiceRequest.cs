/*
 * Loads all picking carts (Kommissionierwagen) from the storage-place service. The request takes
 * no parameters and returns the service's full list.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using CYLATRO.MobileApp.Shared.Core;
using CYLATRO.MobileApp.Shared.Core.Service.Requests;
using CYLATRO.WMS.MobileApp.Data.Services;
using CYLATRO.WMS.MobileApp.Model.Picklisten;
namespace CYLATRO.WMS.MobileApp.Service.Requests.RollendeKommissionierung
{
    public class GetAllKommissionierwagenServiceRequest :
        ServiceListRequest<Kommissionierwagen>, IGetAllKommissionierwagenServiceRequest
    {
        public GetAllKommissionierwagenServiceRequest(IServiceProvider serviceProvider) : base(serviceProvider)
        {
        }

        /// <summary>
        /// The offset and limit arguments are not forwarded. Every fetch returns all carts.
        /// </summary>
        protected override async Task<List<Kommissionierwagen>> FetchListAsync(int offset, int limit)
        {
            return await GetService<ILagerPlatzService>()
                .GetAllKommissionierwagenAsync(CancellationTokenSource.Token);
        }
    }
}
