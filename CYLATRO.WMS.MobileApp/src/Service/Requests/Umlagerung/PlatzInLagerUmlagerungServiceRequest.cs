/*
 * Sends one PlatzUmlagerungInLagerAsync booking through IWarenBuchungService and returns its
 * LagerWarenBuchungSuccessfull result. The caller must set LagerWarenBuchung, QuellplatzKey and
 * ZielLagerKey before the fetch runs, because FetchObjectAsync reads them only at that moment.
 */
using CYLATRO.WMS.MobileApp.Data.Services;
using CYLATRO.MobileApp.Shared.Core;
using CYLATRO.MobileApp.Shared.Core.Service;
using CYLATRO.MobileApp.Shared.Core.Service.Requests;
using CYLATRO.WMS.MobileApp.Model.WarenBuchung;
using System.Threading.Tasks;

namespace CYLATRO.WMS.MobileApp.Service.Requests.Umlagerung;

public class PlatzInLagerUmlagerungServiceRequest : ServiceObjectRequest<LagerWarenBuchungSuccessfull>, IPlatzInLagerUmlagerungServiceRequest
{
    public PlatzInLagerUmlagerungServiceRequest(IServiceProvider serviceProvider)
        : base(serviceProvider)
    {
    }

    public LagerWarenBuchung LagerWarenBuchung { get; set; }

    public int QuellplatzKey { get; set; }

    public int ZielLagerKey { get; set; }

    /// <summary>
    /// Unset keys are still 0 and an unset LagerWarenBuchung is still null; they are forwarded as
    /// they are, together with RequestId.
    /// </summary>
    protected override async Task<LagerWarenBuchungSuccessfull> FetchObjectAsync()
    {
        return await GetService<IWarenBuchungService>().PlatzUmlagerungInLagerAsync(CancellationTokenSource.Token, QuellplatzKey, ZielLagerKey, LagerWarenBuchung, RequestId);
    }
}
