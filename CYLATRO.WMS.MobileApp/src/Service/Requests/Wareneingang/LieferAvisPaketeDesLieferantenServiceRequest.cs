/*
 * Pages through the LieferAvisPaket entries of one Lieferant, five per page, optionally narrowed
 * by Query, through FindLieferAvisPaketeFromLieferantAsync. LieferantId and Query each call
 * ParameterChanged only when Set reports a change, and FetchListAsync reads both of them together
 * with the base's offset and limit.
 */
using CYLATRO.WMS.MobileApp.Data.Services;
using CYLATRO.MobileApp.Shared.Core;
using CYLATRO.MobileApp.Shared.Core.Service;
using CYLATRO.MobileApp.Shared.Core.Service.Requests;
using CYLATRO.WMS.MobileApp.Model.LieferAvis;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace CYLATRO.WMS.MobileApp.Service.Requests.Wareneingang;

public class LieferAvisPaketeDesLieferantenServiceRequest : ServiceListRequest<LieferAvisPaket>, ILieferAvisPaketeDesLieferantenServiceRequest
{
    private int _lieferantId;
    private string _query;

    public LieferAvisPaketeDesLieferantenServiceRequest(IServiceProvider serviceProvider)
        : base(serviceProvider)
    {
        IsAppendEnabled = true;
        Limit = 5;
    }

    /// <summary>
    /// The id is still 0 until it is assigned, and 0 is forwarded to the service unchanged.
    /// </summary>
    public int LieferantId
    {
        get => _lieferantId;
        set
        {
            if (Set(ref _lieferantId, value))
            {
                ParameterChanged();
            }
        }
    }

    public string Query
    {
        get => _query;
        set
        {
            // Re-assigning the same text makes Set return false, so ParameterChanged is not
            // called.
            if (Set(ref _query, value))
            {
                ParameterChanged();
            }
        }
    }

    protected override async Task<List<LieferAvisPaket>> FetchListAsync(int offset, int limit)
    {
        return await GetService<ILieferAvisService>().FindLieferAvisPaketeFromLieferantAsync(CancellationTokenSource.Token, LieferantId, Query, offset, limit);
    }
}
