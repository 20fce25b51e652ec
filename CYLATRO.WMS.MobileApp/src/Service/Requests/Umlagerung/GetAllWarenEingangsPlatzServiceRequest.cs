/*
 * Fetches the WarenLagerPlatzWithMenge list that ILagerPlatzService returns from
 * GetAllWarenEingangsPlatzAsync, as a list request with no filter parameters of its own.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using CYLATRO.MobileApp.Shared.Core;
using CYLATRO.MobileApp.Shared.Core.Service;
using CYLATRO.MobileApp.Shared.Core.Service.Requests;
using CYLATRO.WMS.MobileApp.Data.Services;
using CYLATRO.WMS.MobileApp.Model.WarenLagerPlatz;

namespace CYLATRO.WMS.MobileApp.Service.Requests.Umlagerung;

public class GetAllWarenEingangsPlatzServiceRequest : ServiceListRequest<WarenLagerPlatzWithMenge>, IGetAllWarenEingangsPlatzServiceRequest
{
    public GetAllWarenEingangsPlatzServiceRequest(IServiceProvider serviceProvider)
        : base(serviceProvider)
    {
    }

    /// <summary>
    /// Offset and limit are ignored here, so every fetch requests the full list in one call; only
    /// the request's cancellation token is forwarded to the service.
    /// </summary>
    protected override async Task<List<WarenLagerPlatzWithMenge>> FetchListAsync(int offset, int limit)
    {
        return await GetService<ILagerPlatzService>().GetAllWarenEingangsPlatzAsync(CancellationTokenSource.Token);
    }
}
