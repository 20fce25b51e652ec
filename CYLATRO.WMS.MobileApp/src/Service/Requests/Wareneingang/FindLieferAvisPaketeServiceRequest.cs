/*
 * Pages through the LieferAvisPaket matches for a free-text Query, five per page, through
 * ILieferAvisService.FindLieferAvisPaketeAsync. The base class supplies the offset and limit on
 * each fetch.
 */
using CYLATRO.WMS.MobileApp.Data.Services;
using CYLATRO.MobileApp.Shared.Core;
using CYLATRO.MobileApp.Shared.Core.Service;
using CYLATRO.MobileApp.Shared.Core.Service.Requests;
using CYLATRO.WMS.MobileApp.Model.LieferAvis;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace CYLATRO.WMS.MobileApp.Service.Requests.Wareneingang;

public class FindLieferAvisPaketeServiceRequest : ServiceListRequest<LieferAvisPaket>, IFindLieferAvisPaketeServiceRequest
{
    private string _query;

    public FindLieferAvisPaketeServiceRequest(IServiceProvider serviceProvider)
        : base(serviceProvider)
    {
        IsAppendEnabled = true;
        Limit = 5;
    }

    public string Query
    {
        get => _query;
        set
        {
            // ParameterChanged runs only when Set returns true, so assigning the same query text
            // again does not call it.
            if (Set(ref _query, value))
            {
                ParameterChanged();
            }
        }
    }

    /// <summary>
    /// Query goes to the service unchanged, including when it is null or empty.
    /// </summary>
    protected override async Task<List<LieferAvisPaket>> FetchListAsync(int offset, int limit)
    {
        return await GetService<ILieferAvisService>().FindLieferAvisPaketeAsync(CancellationTokenSource.Token, Query, offset, limit);
    }
}
