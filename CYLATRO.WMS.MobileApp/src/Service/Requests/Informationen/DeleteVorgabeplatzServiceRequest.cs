/*
 * Removes the default storage location assigned to an article, which is identified by ArtikelId
 * alone; unlike CompleteBestellungenServiceRequest, no RequestId is sent.
 */
using System.Threading.Tasks;

using CYLATRO.MobileApp.Shared.Core;
using CYLATRO.MobileApp.Shared.Core.Service.Requests;
using CYLATRO.WMS.MobileApp.Data.Services;

namespace CYLATRO.WMS.MobileApp.Service.Requests.Informationen
{
    /// <inheritdoc cref="IDeleteVorgabeplatzServiceRequest" />
    public class DeleteVorgabeplatzServiceRequest : ServiceRequest, IDeleteVorgabeplatzServiceRequest
    {
        /// <inheritdoc />
        public DeleteVorgabeplatzServiceRequest(IServiceProvider serviceProvider)
            : base(serviceProvider)
        {
        }

        /// <inheritdoc />
        public int ArtikelId { get; set; }

        /// <inheritdoc />
        protected override async Task FetchDataAsync()
        {
            var vorgabeplatzService = GetService<IVorgabeplatzService>();
            // If no default-location service can be resolved, the method returns without deleting
            // anything and without raising an error.
            if (vorgabeplatzService is null)
            {
                return;
            }

            await vorgabeplatzService.DeleteVorgabeplatzAsync(CancellationTokenSource.Token, ArtikelId);
        }
    }
}
