/*
 * Builds the REST URLs for production replenishment (Nachschub) and passes them to the
 * RestClientService helpers, which fetch the reply, deserialize it and map it to app models. Most
 * lookups branch on NachschubSearchResultType. A Pickliste key addresses a pick list route. Any
 * other type reads the key as a start storage place and, where needed, adds a box id. The class
 * keeps no state of its own, and each method makes exactly one request.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using CYLATRO.WMS.MobileApp.Data.Services;
using CYLATRO.WMS.MobileApp.Model.Picklisten.Nachschub;
using CYLATRO.WMS.Mobile.Contracts.TransferObjects.Picklisten.Nachschub;
using IServiceProvider = CYLATRO.MobileApp.Shared.Core.IServiceProvider;

namespace CYLATRO.WMS.MobileApp.Data.Providers.Server
{
    public class NachschubProduktionService : RestClientService, INachschubProduktionService
    {
        public NachschubProduktionService(IServiceProvider serviceProvider) : base(serviceProvider)
        {
        }
        
        /// <inheritdoc cref="INachschubProduktionService.GetPicklistenNachschubProduktionAsync"/>
        public Task<List<NachschubSearchResult>> GetPicklistenNachschubProduktionAsync(CancellationToken cancellationToken)
        {
            // No filter is sent here. The keyword lookup below uses the same path without the
            // trailing slash and adds a query string.
            string url = $"pickliste/nachschub/";

            // request async
            return GetListAsync<NachschubSearchResult, MobileNachschubSearchResultDto>(cancellationToken, url);
        }

        /// <inheritdoc cref="INachschubProduktionService.GetPicklisteAsync"/>
        public Task<NachschubSearchResult> GetPicklisteAsync(CancellationToken cancellationToken, string searchKeyWord)
        {
            // The keyword is URL-encoded, so spaces become '+' and an '&' in it cannot split the
            // query; the result is one mapped search result or null.
            string url = $"pickliste/nachschub?searchKeyWord={Encode(searchKeyWord)}";

            // request async
            return GetObjectAsync<NachschubSearchResult, MobileNachschubSearchResultDto>(cancellationToken, url);
        }

        /// <inheritdoc cref="INachschubProduktionService.GetPicklistenBereicheAsync" />
        public Task<List<BereichForNachschubProduktion>> GetPicklistenBereicheAsync(CancellationToken cancellationToken, NachschubSearchResultType typ, int key)
        {
            // For typ Pickliste and key 12 the route is "pickliste/12/nachschub/zielBereich". For
            // any other type the same key is read as a start place id, giving
            // "pickliste/nachschub/startPlatz/12/zielBereich".
            string url = typ == NachschubSearchResultType.Pickliste ?
                $"pickliste/{key}/nachschub/zielBereich" :
                $"pickliste/nachschub/startPlatz/{key}/zielBereich";

            // request async
            return GetListAsync<BereichForNachschubProduktion, MobileBereichForNachschubProduktionDto>(cancellationToken, url);
        }

        /// <inheritdoc cref="INachschubProduktionService.GetBoxenForNachschubProduktionAsync" />
        public Task<List<BoxForNachschubProduktion>> GetBoxenForNachschubProduktionAsync(CancellationToken cancellationToken, int warenLagerPlatzId)
        {
            // Boxes are only looked up by start place, so there is no type switch. The start-place
            // branches of the next two methods send a boxId in their queries.
            string url = $"pickliste/nachschub/startPlatz/{warenLagerPlatzId}/box";

            // request async
            return GetListAsync<BoxForNachschubProduktion, MobileBoxForNachschubProduktionDto>(cancellationToken, url);
        }

        /// <inheritdoc cref="INachschubProduktionService.GetNachschubProduktionPositionenAsync"/>
        public Task<List<NachschubProduktionArtikel>> GetNachschubProduktionPositionenAsync(CancellationToken cancellationToken, NachschubSearchResultType typ, int key, int boxId)
        {
            // boxId is only sent on the start-place branch. For a Pickliste it is not used, so any
            // value passed there has no effect on the request.
            string url = typ == NachschubSearchResultType.Pickliste ?
                $"pickliste/{key}/nachschub/position" :
                $"pickliste/nachschub/startPlatz/{key}/position?boxId={boxId}";

            // request async
            return GetListAsync<NachschubProduktionArtikel, MobileNachschubProduktionArtikelDto>(cancellationToken, url);
        }

        /// <inheritdoc cref="INachschubProduktionService.NachschubProduktionAsync(CancellationToken, NachschubSearchResultType, int, int, string, NachschubProduktionArtikelInfo, Guid)" />
        public Task<List<NachschubProduktionArtikel>> NachschubProduktionAsync(CancellationToken cancellationToken, NachschubSearchResultType typ, int key, int boxId, string zielWarenLagerPlatz, NachschubProduktionArtikelInfo artikelInfo, Guid identifier)
        {
            // Both branches encode the target place into zielPlatz; only the start-place branch
            // adds boxId. The article info is mapped to its DTO and posted with the identifier,
            // and the reply is mapped into a list of NachschubProduktionArtikel.
            string url = typ == NachschubSearchResultType.Pickliste ?
                $"pickliste/{key}/nachschub?zielPlatz={Encode(zielWarenLagerPlatz)}" :
                $"pickliste/nachschub/startPlatz/{key}?zielPlatz={Encode(zielWarenLagerPlatz)}&boxId={boxId}";

            // request async
            return PostObjectAsync<NachschubProduktionArtikelInfo, MobileNachschubProduktionArtikelInfoDto, List<NachschubProduktionArtikel>, MobileNachschubProduktionResultDto>(cancellationToken, url, artikelInfo, identifier);
        }
    }
}
