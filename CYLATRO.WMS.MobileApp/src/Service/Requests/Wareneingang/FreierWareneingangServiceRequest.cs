/*
 * Posts a FreierWareneingangAsync booking for a WarenLagerPlatz through IWarenBuchungService and
 * returns its FreierWareneingangResult. Einlagerung, LagerPlatz and IgnoreWarnings must be set
 * before the fetch, which reads them together with RequestId.
 */
using CYLATRO.WMS.MobileApp.Data.Services;
using CYLATRO.MobileApp.Shared.Core;
using CYLATRO.MobileApp.Shared.Core.Service;
using CYLATRO.MobileApp.Shared.Core.Service.Requests;
using CYLATRO.WMS.MobileApp.Model.Result;
using CYLATRO.WMS.MobileApp.Model.WarenBuchung;
using CYLATRO.WMS.MobileApp.Model.WarenLagerPlatz;
using System.Threading.Tasks;

namespace CYLATRO.WMS.MobileApp.Service.Requests.Wareneingang;

public class FreierWareneingangServiceRequest : ServiceObjectRequest<FreierWareneingangResult>, IFreierWareneingangServiceRequest
{
    public FreierWareneingangServiceRequest(IServiceProvider serviceProvider)
        : base(serviceProvider)
    {
    }

    public Model.WarenBuchung.Einlagerung Einlagerung { get; set; }

    public WarenLagerPlatz LagerPlatz { get; set; }

    public bool IgnoreWarnings { get; set; }

    protected override Task<FreierWareneingangResult> FetchObjectAsync()
    {
        return GetService<IWarenBuchungService>().FreierWareneingangAsync(CancellationTokenSource.Token, LagerPlatz, Einlagerung, IgnoreWarnings, RequestId);
    }

    /// <summary>
    /// True only when the content is non-null and its WarenLagerPlatzKey is above 0. For example,
    /// null content or a key of 0 gives false, while a key of 12 gives true.
    /// </summary>
    protected override bool IsForbiddenContentResultValid(FreierWareneingangResult content)
    {
        return content?.WarenLagerPlatzKey > 0;
    }
}
