/*
 * Fetches the WarenLagerPlatzWithMenge list that ILagerPlatzService returns from
 * GetAllUmlagerungsPlatzAsync, as a list request with no filter parameters of its own.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using CYLATRO.MobileApp.Shared.Core;
using CYLATRO.MobileApp.Shared.Core.Service;
using CYLATRO.MobileApp.Shared.Core.Service.Requests;
using CYLATRO.WMS.MobileApp.Data.Services;
using CYLATRO.WMS.MobileApp.Model.WarenLagerPlatz;

namespace CYLATRO.WMS.MobileApp.Service.Requests.Umlagerung;

public class GetAllUmlagerungsPlatzServiceRequest : ServiceListRequest<WarenLagerPlatzWithMenge>, IGetAllUmlagerungsPlatzServiceRequest
{
    public GetAllUmlagerungsPlatzServiceRequest(IServiceProvider serviceProvider)
        : base(serviceProvider)
    {
    }

    /// <summary>
    /// The offset and limit handed in by the base class are not passed on, so each fetch asks the
    /// service for the whole list and can only be stopped through the request's cancellation token.
    /// </summary>
    protected override async Task<List<WarenLagerPlatzWithMenge>> FetchListAsync(int offset, int limit)
    {
        return await GetService<ILagerPlatzService>().GetAllUmlagerungsPlatzAsync(CancellationTokenSource.Token);
    }
}
