/*
 * Reads the subset stock of one article on one storage place for a given subset number through the
 * article service.
 */
using CYLATRO.MobileApp.Shared.Core;
using CYLATRO.MobileApp.Shared.Core.Service.Requests;
using CYLATRO.WMS.MobileApp.Data.Services;
using CYLATRO.WMS.MobileApp.Model.Artikel;
using System.Threading.Tasks;

namespace CYLATRO.WMS.MobileApp.Service.Requests.Teilmengen
{
    public class GetTeilmengenBestandServiceRequest : ServiceObjectRequest<ArtikelSubsetStock>, IGetTeilmengenBestandServiceRequest
    {
        #region Constructors

        public GetTeilmengenBestandServiceRequest(IServiceProvider serviceProvider) : base(serviceProvider)
        {
        }

        #endregion

        #region Properties

        public int ArtikelId { get; set; }

        public int LagerPlatzId { get; set; }

        public string TeilmengenNummer { get; set; }

        #endregion

        #region Methods

        protected override async Task<ArtikelSubsetStock> FetchObjectAsync()
        {
            // The arguments go in the order article, storage place, subset number.
            // TeilmengenNummer is sent as set, or null if never assigned, while unset ids go out
            // as 0.
            return await this.GetService<IArtikelService>().GetTeilmengenBestandAsync(this.CancellationTokenSource.Token, this.ArtikelId, this.LagerPlatzId, this.TeilmengenNummer);
        }

        #endregion
    }
}
