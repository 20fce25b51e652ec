/*
 * Starts collective picking for a picklist chosen by its int key and returns the PickDaten. The
 * chosen sort options are passed along with the key.
 */
using CYLATRO.MobileApp.Shared.Core;
using CYLATRO.MobileApp.Shared.Core.Service.Requests;
using CYLATRO.WMS.MobileApp.Data.Services;
using CYLATRO.WMS.MobileApp.Model.Picklisten;
using System.Threading.Tasks;

namespace CYLATRO.WMS.MobileApp.Service.Requests.Sammelkommissionierung
{
    public class StartPicklisteByIdServiceRequest : ServiceObjectRequest<PickDaten>, IStartPicklisteByIdServiceRequest
    {
        #region Constructors

        public StartPicklisteByIdServiceRequest(IServiceProvider serviceProvider) : base(serviceProvider)
        {
        }

        #endregion

        #region Properties

        public int PicklisteKey { get; set; }

        public PicklistenSortOptions PicklistenSortOptions { get; set; }

        #endregion

        #region Methods

        protected override Task<PickDaten> FetchObjectAsync()
        {
            // The int key selects the int overload of StartSammelkommmissionierungAsync; changing
            // PicklisteKey to string would silently route the call to the by-number overload.
            return this.GetService<IPicklisteService>().StartSammelkommmissionierungAsync(this.CancellationTokenSource.Token, this.PicklisteKey, this.PicklistenSortOptions);
        }

        #endregion
    }
}
