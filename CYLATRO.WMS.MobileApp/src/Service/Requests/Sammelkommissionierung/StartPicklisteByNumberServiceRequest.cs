/*
 * Starts collective picking from text that may be a picklist or order number, using the string
 * overload of the same service method as the by-id request.
 */
using CYLATRO.MobileApp.Shared.Core;
using CYLATRO.MobileApp.Shared.Core.Service.Requests;
using CYLATRO.WMS.MobileApp.Data.Services;
using CYLATRO.WMS.MobileApp.Model.Picklisten;
using System.Threading.Tasks;

namespace CYLATRO.WMS.MobileApp.Service.Requests.Sammelkommissionierung
{
    public class StartPicklisteByNumberServiceRequest : ServiceObjectRequest<PickDaten>, IStartPicklisteByNumberServiceRequest
    {
        #region Constructors

        public StartPicklisteByNumberServiceRequest(IServiceProvider serviceProvider) : base(serviceProvider)
        {
        }

        #endregion

        #region Properties

        public string PicklisteOrBestellNr { get; set; }
        public PicklistenSortOptions PicklistenSortOptions { get; set; }

        #endregion

        #region Methods

        protected override Task<PickDaten> FetchObjectAsync()
        {
            // A null PicklisteOrBestellNr still binds to the string overload, because the
            // property's static type decides the overload, not its value.
            return this.GetService<IPicklisteService>().StartSammelkommmissionierungAsync(this.CancellationTokenSource.Token, this.PicklisteOrBestellNr, this.PicklistenSortOptions);
        }

        #endregion
    }
}
