/*
 * Has the article service compute subset values for one article from a caller-built
 * ArtikelSubsetCalculationRequest and returns the ArtikelSubsetCalculationResponse.
 */
using CYLATRO.MobileApp.Shared.Core;
using CYLATRO.MobileApp.Shared.Core.Service.Requests;
using CYLATRO.WMS.MobileApp.Data.Services;
using CYLATRO.WMS.MobileApp.Model.Artikel;
using System.Threading.Tasks;

namespace CYLATRO.WMS.MobileApp.Service.Requests.Teilmengen
{
    public class CalculateTeilmengenValuesServiceRequest : ServiceObjectRequest<ArtikelSubsetCalculationResponse>, ICalculateTeilmengenValuesServiceRequest
    {
        #region Constructors

        public CalculateTeilmengenValuesServiceRequest(IServiceProvider serviceProvider) : base(serviceProvider)
        {
        }

        #endregion

        #region Properties

        public int ArtikelId { get; set; }

        public ArtikelSubsetCalculationRequest CalculationRequest { get; set; }

        #endregion

        #region Methods

        protected override async Task<ArtikelSubsetCalculationResponse> FetchObjectAsync()
        {
            // The inherited RequestId is passed as the final argument. This request does not check
            // CalculationRequest before passing it on, so a null value goes through as well.
            return await this.GetService<IArtikelService>().CalculateTeilmengenValuesAsync(this.CancellationTokenSource.Token, this.ArtikelId, this.CalculationRequest, this.RequestId);
        }

        #endregion
    }
}
