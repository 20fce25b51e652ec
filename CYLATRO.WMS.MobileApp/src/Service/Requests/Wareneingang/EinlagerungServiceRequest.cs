/*
 * Submits an Einlagerung for a WarenLagerPlatz through IWarenBuchungService.EinlagerungAsync and
 * returns the EinlagerungResult. Einlagerung, LagerPlatz and IgnoreWarnings are read only when
 * FetchObjectAsync runs, and RequestId is passed along with them.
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

public class EinlagerungServiceRequest : ServiceObjectRequest<EinlagerungResult>, IEinlagerungServiceRequest
{
    public EinlagerungServiceRequest(IServiceProvider serviceProvider)
        : base(serviceProvider)
    {
    }

    public Model.WarenBuchung.Einlagerung Einlagerung { get; set; }

    public WarenLagerPlatz LagerPlatz { get; set; }

    public bool IgnoreWarnings { get; set; }

    protected override Task<EinlagerungResult> FetchObjectAsync()
    {
        return GetService<IWarenBuchungService>().EinlagerungAsync(CancellationTokenSource.Token, LagerPlatz, Einlagerung, IgnoreWarnings, RequestId);
    }

    /// <summary>
    /// Returns true only for non-null content with a positive WarenLagerPlatzKey: null content
    /// makes the lifted comparison false, a key of 0 gives false, and a key of 5 gives true.
    /// </summary>
    protected override bool IsForbiddenContentResultValid(EinlagerungResult content)
    {
        return content?.WarenLagerPlatzKey > 0;
    }
}
