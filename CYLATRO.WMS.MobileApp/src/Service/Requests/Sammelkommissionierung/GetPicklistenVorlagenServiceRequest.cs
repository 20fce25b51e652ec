/*
 * Loads picklist templates from the picklist service for the order number held in BestellNummer.
 */
using CYLATRO.MobileApp.Shared.Core;
using CYLATRO.MobileApp.Shared.Core.Service.Requests;
using CYLATRO.WMS.MobileApp.Data.Services;
using CYLATRO.WMS.MobileApp.Model.Picklisten;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace CYLATRO.WMS.MobileApp.Service.Requests.Sammelkommissionierung
{
    public class GetPicklistenVorlagenServiceRequest : ServiceListRequest<PicklistenVorlage>,IGetPicklistenVorlagenServiceRequest
    {
        #region Constructors

        public GetPicklistenVorlagenServiceRequest(IServiceProvider serviceProvider) : base(serviceProvider)
        {
        }

        #endregion

        #region Properties
        public string BestellNummer { get; set; }

        #endregion

        #region Methods

        protected override async Task<List<PicklistenVorlage>> FetchListAsync(int offset, int limit)
        {
            // A fixed 0 goes ahead of BestellNummer instead of any request property, and offset
            // and limit are dropped. A null BestellNummer is passed through unchanged.
            return await this.GetService<IPicklisteService>().GetPicklistenVorlagenAsync(this.CancellationTokenSource.Token, 0, this.BestellNummer);
        }

        #endregion

    }

}
