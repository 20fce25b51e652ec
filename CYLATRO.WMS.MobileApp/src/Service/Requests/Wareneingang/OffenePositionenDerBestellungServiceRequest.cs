/*
 * Pages through the ArtikelFromBestellung entries that FindAllOpenArtikelFromBestellungAsync
 * returns for one BestellungId, five per page, optionally narrowed by SearchKeyword. Both
 * parameters call ParameterChanged only when Set reports a change, and both are read again on
 * every fetch.
 */
using CYLATRO.WMS.MobileApp.Data.Services;
using CYLATRO.MobileApp.Shared.Core;
using CYLATRO.MobileApp.Shared.Core.Service;
using CYLATRO.MobileApp.Shared.Core.Service.Requests;
using CYLATRO.WMS.MobileApp.Model.Artikel;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Threading.Tasks;

namespace CYLATRO.WMS.MobileApp.Service.Requests.Wareneingang;

public class OffenePositionenDerBestellungServiceRequest : ServiceListRequest<ArtikelFromBestellung>, IOffenePositionenDerBestellungServiceRequest
{
    private int _bestellungId;
    private string _searchKeyWord;

    public OffenePositionenDerBestellungServiceRequest(IServiceProvider serviceProvider)
        : base(serviceProvider)
    {
        IsAppendEnabled = true;
        Limit = 5;
    }

    public string SearchKeyword
    {
        get => _searchKeyWord;
        set
        {
            if (Set(ref _searchKeyWord, value))
            {
                ParameterChanged();
            }
        }
    }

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

    /// <summary>
    /// Each read builds a new ObservableCollection copied from ResultList. Later changes to
    /// ResultList do not appear in a collection already handed out, and items added to that
    /// collection do not reach ResultList.
    /// </summary>
    public ObservableCollection<ArtikelFromBestellung> ArtikelList => new ObservableCollection<ArtikelFromBestellung>(ResultList);

    protected override async Task<List<ArtikelFromBestellung>> FetchListAsync(int offset, int limit)
    {
        return await GetService<IArtikelService>().FindAllOpenArtikelFromBestellungAsync(CancellationTokenSource.Token, BestellungId, SearchKeyword, offset, limit);
    }
}
