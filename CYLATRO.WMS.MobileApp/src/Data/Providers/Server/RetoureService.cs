/*
 * Handles returns over REST endpoints under "retoure": it searches orders that can be returned,
 * deletes a single return position, and resets a whole return. Deleting picks one of two
 * endpoints, depending on whether the user state reports that the server supports the
 * DeleteRetoureResult feature. The v2 endpoint yields a typed result. The older endpoint yields
 * raw JSON that MengeParser turns into a quantity. Resetting also reads its quantity from the raw
 * response through MengeParser.
 */
using CYLATRO.MobileApp.Shared.Core;
using CYLATRO.WMS.Mobile.Contracts.TransferObjects.Info;
using CYLATRO.WMS.Mobile.Contracts.TransferObjects.Result;
using CYLATRO.WMS.MobileApp.Data.Services;
using CYLATRO.WMS.MobileApp.Model;
using CYLATRO.WMS.MobileApp.Model.Auftrag;
using CYLATRO.WMS.MobileApp.Model.Benutzer;
using CYLATRO.WMS.MobileApp.Model.Info;
using CYLATRO.WMS.MobileApp.Model.Result;
using System.Collections.Generic;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using CYLATRO.WMS.MobileApp.Localization;

namespace CYLATRO.WMS.MobileApp.Data.Providers.Server
{
    public class RetoureService : RestClientService, IRetoureService
    {
        /// <summary>
        /// Used only by DeleteRetoureAsync, to choose between the v2 and the older delete endpoint.
        /// </summary>
        private readonly IUserState _userState;

        public RetoureService(IServiceProvider serviceProvider, IUserState userState) : base(serviceProvider)
        {
            _userState = userState;
        }

        public async Task<List<Auftrag>> GetAuftraegeForRetoureAsync(CancellationToken cancellationToken, string searchKeyWord, InfoSearchMatch match, InfoSearchType[] types, int start, int length)
        {
            // Converts the app's match value into the contract type whose value is written into
            // the query string.
            MobileInfoSearchMatch mobileMatch = (MobileInfoSearchMatch)match;
            StringBuilder restUri = new StringBuilder($"retoure/auftrag?searchKeyWord={Encode(searchKeyWord)}&match={mobileMatch}");
            // When types is null, no types parameter is appended, and an empty array has the same
            // effect. Each entry adds its own repeated parameter, so two entries A and B give
            // "&types=A&types=B".
            if (types != null)
            {
                // Declaring the loop variable as MobileInfoSearchType makes foreach apply an
                // explicit conversion to each InfoSearchType element.
                foreach (MobileInfoSearchType type in types)
                {
                    restUri.Append($"&types={type}");
                }
            }

            // Paging comes last, so start 20 and length 10 end the URI with "&start=20&length=10".
            restUri.Append($"&start={start}&length={length}");

            // The list is fetched as AuftragFromServer items, declared with MobileAuftragDto as
            // the transfer type. Auftrag.MapToAuftrag then converts it into the app's Auftrag
            // list.
            var response = await GetListAsync<AuftragFromServer, CYLATRO.WMS.Mobile.Contracts.TransferObjects.Auftrag.MobileAuftragDto>(cancellationToken, restUri.ToString());
            return Auftrag.MapToAuftrag(response);
        }

        public async Task<DeleteRetoureResult> DeleteRetoureAsync(CancellationToken cancellationToken, int retourePosKey)
        {
            if (_userState.CanServerSupportFeature(FeatureFlags.DeleteRetoureResult))
            {
                string restUri = string.Format("retoure/v2/position/{0}", retourePosKey);
                return await DeleteAsync<DeleteRetoureResult, MobileDeleteRetoureResultDto>(cancellationToken, restUri);
            }
            else
            {
                string restUri = string.Format("retoure/position/{0}", retourePosKey);
                // The older endpoint returns only raw response content. The deleted quantity is
                // parsed out of that text.
                string jsonResponse = await DeleteObjectRetournsResponseContentAsync(cancellationToken, restUri);
                decimal ausgebuchteMenge = MengeParser.ParseJsonMenge(jsonResponse);
                // Only AusgebuchteMenge is filled here, so the other properties of the result keep
                // their default values.
                return new DeleteRetoureResult
                {
                    AusgebuchteMenge = ausgebuchteMenge
                };
            }
        }

        public async Task<decimal> ResetRetoureAsync(CancellationToken cancellationToken, int retoureKey, System.Guid identifier)
        {
            string restUri = string.Format("retoure/{0}", retoureKey);
            // No request object is passed, only the identifier. The response comes back as a raw
            // string for MengeParser.
            string jsonResponse = await PostObjectAsync<string, string>(cancellationToken, restUri, identifier);
            
            return MengeParser.ParseJsonMenge(jsonResponse);
        }
    }
}
