/*
 * Starts rolling picking (Rollende Kommissionierung) for one picking cart and returns the
 * resulting pick data. The caller sets KommissionierwagenId, which notifies the base request, and
 * PicklistenSortOptions, which does not. FetchObjectAsync sends both to the pick-list service.
 */
using System.Threading.Tasks;
using CYLATRO.MobileApp.Shared.Core;
using CYLATRO.MobileApp.Shared.Core.Service.Requests;
using CYLATRO.WMS.MobileApp.Data.Services;
using CYLATRO.WMS.MobileApp.Model.Picklisten;
namespace CYLATRO.WMS.MobileApp.Service.Requests.RollendeKommissionierung
{

    public class StartPicklisteServiceRequest
        : ServiceObjectRequest<PickDaten>, IStartPicklisteServiceRequest
    {
        private int _kommissionierwagenId;

        public StartPicklisteServiceRequest(IServiceProvider serviceProvider) : base(serviceProvider)
        {
        }
        /// <summary>
        /// A plain property with no ParameterChanged call. Changing only the sort options does not
        /// notify the base request the way the cart id does.
        /// </summary>
        public PicklistenSortOptions PicklistenSortOptions { get; set; }

        public int KommissionierwagenId
        {
            get => _kommissionierwagenId;
            set
            {
                // Stores the id and calls ParameterChanged on every assignment, even when the
                // value is the same as before.
                _kommissionierwagenId = value;
                ParameterChanged();
            }
        }

        protected override async Task<PickDaten> FetchObjectAsync()
        {
            // The cart id comes first and the sort options second, and the cancellation token is
            // taken from this request.
            return await GetService<IPicklisteService>()
                .StartRollendeKommissionierungAsync(CancellationTokenSource.Token, KommissionierwagenId, PicklistenSortOptions);
        }
    }

    
}
