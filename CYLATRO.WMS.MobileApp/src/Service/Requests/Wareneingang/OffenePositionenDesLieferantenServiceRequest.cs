/*
 * Pages through the ArtikelFromBestellung entries that
 * FindAllOpenArtikelFromOpenBestellungenByLieferantenAsync returns for one LieferantId, five per
 * page, optionally narrowed by SearchKeyword. Each parameter calls ParameterChanged only when Set
 * reports a change, and both are read on every fetch.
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

public class OffenePositionenDesLieferantenServiceRequest : ServiceListRequest<ArtikelFromBestellung>, IOffenePositionenDesLieferantenServiceRequest
{
    private int _lieferantId;
    private string _searchKeyWord;

    public OffenePositionenDesLieferantenServiceRequest(IServiceProvider serviceProvider)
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

    /// <summary>
    /// A fresh ObservableCollection is copied from ResultList on every read. Edits to it never
    /// reach ResultList, and repeated reads return different instances.
    /// </summary>
    public ObservableCollection<ArtikelFromBestellung> ArtikelList => new ObservableCollection<ArtikelFromBestellung>(ResultList);

    protected override async Task<List<ArtikelFromBestellung>> FetchListAsync(int offset, int limit)
    {
        return await GetService<IArtikelService>().FindAllOpenArtikelFromOpenBestellungenByLieferantenAsync(CancellationTokenSource.Token, LieferantId, SearchKeyword, offset, limit);
    }
}
