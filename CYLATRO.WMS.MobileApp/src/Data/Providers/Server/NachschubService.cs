/*
 * Fetches the replenishment list for one NachschublisteType. The enum's numeric value goes into
 * the route, and the shared GetObjectAsync helper maps the JSON reply to a Nachschubliste model.
 */
using System;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using CYLATRO.WMS.MobileApp.Data.Services;
using CYLATRO.WMS.MobileApp.Model;
using CYLATRO.WMS.MobileApp.Model.Picklisten;
using CYLATRO.WMS.MobileApp.Model.Picklisten.Nachschub;
using CYLATRO.WMS.Mobile.Contracts.TransferObjects.Nachschubliste;
using Newtonsoft.Json;
using IServiceProvider = CYLATRO.MobileApp.Shared.Core.IServiceProvider;

namespace CYLATRO.WMS.MobileApp.Data.Providers.Server
{
    public class NachschubService : RestClientService, INachschubService
    {
        public NachschubService(IServiceProvider serviceProvider) : base(serviceProvider)
        {
        }

        /// <inheritdoc />
        public async Task<Nachschubliste> GetNachschublisteMengeAsync(CancellationToken cancellationToken, NachschublisteType type)
        {
            // The enum is cast to int, so a type whose value is 2 requests "nachschubliste/2".
            // Renumbering the enum therefore changes the URL sent.
            string url = $"nachschubliste/{(int) type}";

            // request async
            return await GetObjectAsync<Nachschubliste, MobileNachschublisteDto>(cancellationToken, url);
        }
    }
}
