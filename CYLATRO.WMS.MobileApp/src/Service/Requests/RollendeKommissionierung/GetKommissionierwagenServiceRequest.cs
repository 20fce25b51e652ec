/*
 * Looks up one picking cart by the name the caller puts into KommissionierwagenId. Setting that
 * property notifies the base request through ParameterChanged. FetchObjectAsync then asks the
 * storage-place service for the cart by name.
 */
using System.Threading.Tasks;
using CYLATRO.MobileApp.Shared.Core;
using CYLATRO.MobileApp.Shared.Core.Service.Requests;
using CYLATRO.WMS.MobileApp.Data.Services;
using CYLATRO.WMS.MobileApp.Model.Picklisten;
namespace CYLATRO.WMS.MobileApp.Service.Requests.RollendeKommissionierung
{
    public class GetKommissionierwagenServiceRequest
        : ServiceObjectRequest<Kommissionierwagen>, IGetKommissionierwagenServiceRequest
    {
        private string _kommissionierwagenId;

        public GetKommissionierwagenServiceRequest(IServiceProvider serviceProvider) : base(serviceProvider)
        {
        }

        /// <summary>
        /// Despite the Id suffix, this string is sent to the name-based lookup.
        /// </summary>
        public string KommissionierwagenId
        {
            get => _kommissionierwagenId;
            set
            {
                // Unlike the Set-based setters elsewhere, this stores the value and calls
                // ParameterChanged on every assignment, even when the value is unchanged.
                _kommissionierwagenId = value;
                ParameterChanged();
            }
        }

        protected override async Task<Kommissionierwagen> FetchObjectAsync()
        {
            return await GetService<ILagerPlatzService>()
                .GetKommissionierwagenByNameAsync(CancellationTokenSource.Token, KommissionierwagenId);
        }
    }
}
