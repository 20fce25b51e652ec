/*
 * Local print service that prints nothing. Inside DelayedTaskAsync it accepts only one fixed
 * request shape and returns fixed printer settings.
 */
using CYLATRO.MobileApp.Shared.Core.Data.Exceptions;
using CYLATRO.MobileApp.Shared.Core;
using CYLATRO.MobileApp.Shared.Core.Localization;
using CYLATRO.WMS.MobileApp.Data.Services;
using CYLATRO.WMS.MobileApp.Model.Drucken;
using CYLATRO.WMS.MobileApp.Service;
using System.Threading;
using System.Threading.Tasks;

namespace CYLATRO.WMS.MobileApp.Data.Providers.Local
{
    public class DruckService : Service, IDruckService
    {
        public DruckService(IServiceProvider serviceProvider, ISettingsData settingsData, ILocalizationProvider localizationProvider) : base(serviceProvider, settingsData, localizationProvider)
        {
        }

        /// <summary> ///DRUCKEN--- zum drucken
        /// </summary>
        public async Task<VorlagensetEinstellung> DruckenAsync(CancellationToken cancellationToken, VorlagensetTyp vorlagensettyp, int objectId, int vorlagenSetId)
        {
            return await DelayedTaskAsync(cancellationToken, () =>
            {
                //Dummy: 
                if(!(vorlagenSetId == 1 && objectId > 0 && vorlagensettyp > 0))
                {
                    throw new NotFoundException(LocalizationProvider.Localize("RestClient_Error_NotFound"));
                }

                // Both printer slots get the same fixed text.
                return new VorlagensetEinstellung()
                {
                    Drucker1 = "Nicht verwenden",
                    Drucker2 = "Nicht verwenden"
                };
            });
        }
    }
}
