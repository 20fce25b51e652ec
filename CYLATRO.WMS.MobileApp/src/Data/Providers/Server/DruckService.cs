/*
 * Requests the execute endpoint for a template set, a template set type and an object, and returns
 * the server's VorlagensetEinstellung.
 */
namespace CYLATRO.WMS.MobileApp.Data.Providers.Server
{
    using CYLATRO.MobileApp.Shared.Core;
    using CYLATRO.WMS.MobileApp.Data.Services;
    using CYLATRO.WMS.MobileApp.Model.Drucken;
    using CYLATRO.WMS.Mobile.Contracts.TransferObjects.Drucken;
    using System.Threading;
    using System.Threading.Tasks;

    public class DruckService : RestClientService, IDruckService
    {
        public DruckService(IServiceProvider serviceProvider)
            : base(serviceProvider)
        {
        }

        public async Task<VorlagensetEinstellung> DruckenAsync(
            CancellationToken cancellationToken,
            VorlagensetTyp vorlagensettyp,
            int objectId,
            int vorlagenSetId)
        {
            // The type value and object id are appended directly to their path words. For example,
            // set 5, type value 2 and object 42 give
            // drucker/vorlagenset/5/vorlagensettyp2/objekt42/execute.
            var url = $"drucker/vorlagenset/{vorlagenSetId}/vorlagensettyp{(int)vorlagensettyp}/objekt{objectId}/execute";

            var ergebnis = await this.GetObjectAsync<VorlagensetEinstellung, MobileVorlagensetEinstellungDto>(cancellationToken, url);
            return ergebnis;
        }
    }
}
