/*
 * Reads, replaces and removes the default location of an article. All three methods use the same
 * path, "vorgabe/artikel/{artikelId}", and differ only in which base helper they call. Reading and
 * changing both yield a Vorgabe model declared with MobileVorgabeDto as the transfer type.
 * Deleting reports its outcome as a bool.
 */
using CYLATRO.MobileApp.Shared.Core;
using CYLATRO.WMS.Mobile.Contracts.TransferObjects.Vorgabe;
using CYLATRO.WMS.MobileApp.Data.Services;
using CYLATRO.WMS.MobileApp.Model.Vorgabe;
using System.Threading;
using System.Threading.Tasks;

namespace CYLATRO.WMS.MobileApp.Data.Providers.Server
{
    public class VorgabeplatzService : RestClientService, IVorgabeplatzService
    {
        public VorgabeplatzService(IServiceProvider serviceProvider) : base(serviceProvider)
        {
        }

        public async Task<Vorgabe> FindVorgabeplatzByArtikelAsync(CancellationToken cancellationToken, int artikelId)
        {
            var restUri = string.Format("vorgabe/artikel/{0}", artikelId);
            Vorgabe response = await GetObjectAsync<Vorgabe, MobileVorgabeDto>(cancellationToken, restUri);
            return response;
        }

        public async Task<Vorgabe> ChangeVorgabeplatzAsync(CancellationToken cancellationToken, int artikelId,
            Vorgabe vorgabe, System.Guid identifier)
        {
            var restUri = string.Format("vorgabe/artikel/{0}", artikelId);
            // The vorgabe is sent together with the identifier. The Vorgabe returned is the one
            // deserialized from the response, not the object that was passed in.
            Vorgabe response = await PostObjectAsync<Vorgabe, MobileVorgabeDto, Vorgabe, MobileVorgabeDto>(cancellationToken,
                restUri, vorgabe, identifier);
            return response;
        }

        public async Task<bool> DeleteVorgabeplatzAsync(CancellationToken cancellationToken, int artikelId)
        {
            var restUri = string.Format("vorgabe/artikel/{0}", artikelId);
            // The same path as the read and the change. Only the helper called here determines
            // that this is a delete.
            return await DeleteObjectAsync(cancellationToken, restUri);
        }
    }
}
