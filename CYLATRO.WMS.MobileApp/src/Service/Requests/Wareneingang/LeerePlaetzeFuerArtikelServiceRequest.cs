/*
 * Pages through EmptyWarenLagerPlatzVorschlag entries for one ArtikelId, ten per page, through
 * ILagerPlatzService.GetAllEmptyWarenLagerPlatzAsync. The base class supplies offset and limit,
 * and AttendSort is forwarded with them.
 */
using CYLATRO.WMS.MobileApp.Data.Services;
using CYLATRO.MobileApp.Shared.Core;
using CYLATRO.MobileApp.Shared.Core.Service;
using CYLATRO.MobileApp.Shared.Core.Service.Requests;
using CYLATRO.WMS.MobileApp.Model.WarenLagerPlatz;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace CYLATRO.WMS.MobileApp.Service.Requests.Wareneingang;

public class LeerePlaetzeFuerArtikelServiceRequest : ServiceListRequest<EmptyWarenLagerPlatzVorschlag>, ILeerePlaetzeFuerArtikelServiceRequest
{
    private int _artikelId;

    public LeerePlaetzeFuerArtikelServiceRequest(IServiceProvider serviceProvider)
        : base(serviceProvider)
    {
        IsAppendEnabled = true;
        Limit = 10;
    }

    /// <summary>
    /// A plain auto-property: changing it does not call ParameterChanged, unlike ArtikelId, so the
    /// new value only shows up at the next fetch.
    /// </summary>
    public bool AttendSort { get; set; }

    public int ArtikelId
    {
        get => _artikelId;
        set
        {
            // ParameterChanged runs only when Set returns true, so re-assigning the same ArtikelId
            // does not call it.
            if (Set(ref _artikelId, value))
            {
                ParameterChanged();
            }
        }
    }
    
    protected override Task<List<EmptyWarenLagerPlatzVorschlag>> FetchListAsync(int offset, int limit)
    {
        return GetService<ILagerPlatzService>().GetAllEmptyWarenLagerPlatzAsync(CancellationTokenSource.Token, ArtikelId, offset, limit, AttendSort);
    }
}
