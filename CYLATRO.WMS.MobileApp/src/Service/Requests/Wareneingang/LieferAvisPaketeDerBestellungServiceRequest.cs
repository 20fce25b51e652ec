/*
 * Pages through the LieferAvisPaket entries of one Bestellung, five per page, optionally narrowed
 * by Query, through FindLieferAvisPaketeFromBestellungAsync. BestellungId and Query each call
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

public class LieferAvisPaketeDerBestellungServiceRequest : ServiceListRequest<LieferAvisPaket>, ILieferAvisPaketeDerBestellungServiceRequest
{
    private int _bestellungId;
    private string _query;

    public LieferAvisPaketeDerBestellungServiceRequest(IServiceProvider serviceProvider)
        : base(serviceProvider)
    {
        IsAppendEnabled = true;
        Limit = 5;
    }

    /// <summary>
    /// The id is still 0 until it is assigned, and 0 is forwarded to the service as it is.
    /// </summary>
    public int BestellungId
    {
        get => _bestellungId;
        set
        {
            if (Set(ref _bestellungId, value))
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
            // Assigning the same text again leaves ParameterChanged uncalled, because Set then
            // returns false.
            if (Set(ref _query, value))
            {
                ParameterChanged();
            }
        }
    }

    protected override async Task<List<LieferAvisPaket>> FetchListAsync(int offset, int limit)
    {
        return await GetService<ILieferAvisService>().FindLieferAvisPaketeFromBestellungAsync(CancellationTokenSource.Token, BestellungId, Query, offset, limit);
    }
}
