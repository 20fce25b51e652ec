/*
 * Fetches the subset position definition of one article from the article service.
 */
using CYLATRO.MobileApp.Shared.Core;
using CYLATRO.MobileApp.Shared.Core.Service.Requests;
using CYLATRO.WMS.MobileApp.Data.Services;
using CYLATRO.WMS.MobileApp.Model.Artikel;
using System.Threading.Tasks;

namespace CYLATRO.WMS.MobileApp.Service.Requests.Teilmengen
{
    public class GetTeilmengenDefinitionServiceRequest : ServiceObjectRequest<ArtikelSubsetPositionDefinition>, IGetTeilmengenDefinitionServiceRequest
    {
        #region Constructors

        public GetTeilmengenDefinitionServiceRequest(IServiceProvider serviceProvider) : base(serviceProvider)
        {
        }

        #endregion

        #region Properties

        /// <summary>
        /// Must be set before the base request runs FetchObjectAsync; otherwise the default 0 is
        /// sent.
        /// </summary>
        public int ArtikelId { get; set; }

        #endregion

        #region Methods

        protected override async Task<ArtikelSubsetPositionDefinition> FetchObjectAsync()
        {
            // ArtikelId is the only input besides the token. Because the method awaits, even a
            // failure resolving IArtikelService ends up in the returned task.
            return await this.GetService<IArtikelService>().GetTeilmengenDefinitionAsync(this.CancellationTokenSource.Token, this.ArtikelId);
        }

        #endregion
    }
}
