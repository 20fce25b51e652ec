/*
 * Builds the query string for the server's info search and fetches one result object through the
 * RestClientService base class, using its Encode and GetObjectAsync helpers.
 */
using CYLATRO.MobileApp.Shared.Core;
using CYLATRO.WMS.MobileApp.Data.Services;
using CYLATRO.WMS.MobileApp.Model.Info;
using CYLATRO.WMS.Mobile.Contracts.TransferObjects.Info;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace CYLATRO.WMS.MobileApp.Data.Providers.Server
{
    public class InfoService : RestClientService, IInfoService
    {
        public InfoService(IServiceProvider serviceProvider) : base(serviceProvider)
        {

        }

        public async Task<InfoSearchResult> SearchAsync(CancellationToken cancellationToken, InfoSearchType[] types,
            string query, InfoSearchMatch match, int start = 0, int length = 5)
        {
            var searchMatch = (MobileInfoSearchMatch)match;
            // The query text goes through Encode, while match, start and length are written as the
            // text form of their values. Start and length default to 0 and 5.
            var builder = new StringBuilder($"info/search?query={Encode(query)}&match={searchMatch}&start={start}&length={length}");

            if (types != null)
            {
                // The explicit element type in foreach converts each entry to
                // MobileInfoSearchType. Every entry adds its own repeated types key, so two
                // entries give "&types=X&types=Y". A null or empty array adds nothing.
                foreach (MobileInfoSearchType type in types)
                {
                    builder.Append($"&types={type}");
                }
            }

            return await GetObjectAsync<InfoSearchResult, MobileInfoSearchResultDto>(cancellationToken, builder.ToString());
        }
    }
}
