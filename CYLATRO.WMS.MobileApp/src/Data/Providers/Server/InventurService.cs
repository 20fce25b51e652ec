/*
 * Wraps the server's inventory endpoints under "inventur". Read calls build a URL and go through
 * GetObjectAsync or GetListAsync of the RestClientService base. Write calls go through
 * PostObjectAsync and forward the caller's Guid identifier with each post. The generic arguments
 * always name the app model type before its matching transfer-object type. Posts that send a body
 * name the outgoing pair first and the result pair second. The only state is the injected
 * IUserState, which is read solely when saving counted articles. It picks between the older
 * saveArtikel endpoint and its v2 successor.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using CYLATRO.MobileApp.Shared.Core;
using CYLATRO.WMS.Mobile.Contracts.TransferObjects;
using CYLATRO.WMS.Mobile.Contracts.TransferObjects.Artikel;
using CYLATRO.WMS.Mobile.Contracts.TransferObjects.AutoStore;
using CYLATRO.WMS.Mobile.Contracts.TransferObjects.Inventur;
using CYLATRO.WMS.Mobile.Contracts.TransferObjects.WarenBuchung;
using CYLATRO.WMS.MobileApp.Data.Services;
using CYLATRO.WMS.MobileApp.Model;
using CYLATRO.WMS.MobileApp.Model.AutoStore;
using CYLATRO.WMS.MobileApp.Model.Benutzer;
using CYLATRO.WMS.MobileApp.Model.Inventur;
using IServiceProvider = CYLATRO.MobileApp.Shared.Core.IServiceProvider;

namespace CYLATRO.WMS.MobileApp.Data.Providers.Server
{
    public class InventurService : RestClientService, IInventurService
    {
        /// <summary>
        /// Used only in SaveArtikelForInventurAndLagerPlatzAsync to ask whether the server supports
        /// FeatureFlags.LaufendeInventur.
        /// </summary>
        private readonly IUserState _userState;

        public InventurService(IServiceProvider serviceProvider, IUserState userState) : base(serviceProvider)
        {
            // A null user state fails at construction rather than at the first save.
            _userState = userState ?? throw new ArgumentNullException(nameof(userState));
        }

        public Task<List<Model.Inventur.Inventur>> GetInventurenAsync(CancellationToken cancellationToken)
        {
            const string requestUrl = "inventur";
            return GetListAsync<Model.Inventur.Inventur, MobileInventurDto>(cancellationToken, requestUrl);
        }

        public Task<Model.Inventur.Inventur> GetInventurByIdAsync(CancellationToken cancellationToken, int inventurId)
        {
            string requestUrl = $"inventur/{inventurId}";
            return GetObjectAsync<Model.Inventur.Inventur, MobileInventurDto>(cancellationToken, requestUrl);
        }

        public Task<InventurDaten> StartInventurAsync(CancellationToken cancellationToken, int inventurId)
        {
            string requestUrl = $"inventur/{inventurId}/start";
            return GetObjectAsync<InventurDaten, MobileInventurDatenDto>(cancellationToken, requestUrl);
        }

        public Task<LagerPlatzInventurDaten> SelectLagerPlatzAsync(CancellationToken cancellationToken, int inventurId, string name)
        {
            string requestUrl = $"inventur/{inventurId}/selectLagerPlatz?name={Encode(name)}";
            return GetObjectAsync<LagerPlatzInventurDaten, MobileLagerPlatzInventurDatenDto>(cancellationToken, requestUrl);
        }

        public Task<SaveArtikelInventurDaten> SaveArtikelForInventurAndLagerPlatzAsync(CancellationToken cancellationToken, int inventurId, int platzId, bool done, InventurBuchung inventurBuchung, Guid identifier)
        {
            // Interpolating a bool directly would produce "True" or "False". This writes the
            // lowercase form, so done=true or done=false ends up in both URLs.
            string done2 = done ? "true" : "false";
            string requestUrl = $"inventur/{inventurId}/warenlagerplatz/{platzId}/saveArtikel?done={done2}";
            string uri = $"inventur/{inventurId}/warenlagerplatz/{platzId}/saveArtikel/v2?done={done2}";

            // Without the feature, the older endpoint receives only inventurBuchung.ArtikelList as
            // a list of article DTOs, not the whole booking. Both branches return the same
            // SaveArtikelInventurDaten result type, so callers see no difference.
            if (!_userState.CanServerSupportFeature(FeatureFlags.LaufendeInventur))
            {
                return PostObjectAsync<List<Model.Artikel.ArtikelInventur>, List<MobileArtikelInventurDto>, SaveArtikelInventurDaten, MobileSaveArtikelInventurDatenDto>(cancellationToken, requestUrl, inventurBuchung.ArtikelList, identifier, compress: false);
            }

            // With the feature, the v2 URL is used and the complete InventurBuchung is posted as
            // its DTO.
            return PostObjectAsync<InventurBuchung, MobileInventurBuchungDto, SaveArtikelInventurDaten, MobileSaveArtikelInventurDatenDto>(cancellationToken, uri, inventurBuchung, identifier, compress: false);
        }

        public Task<Model.Inventur.Inventur> SetInventurGezaehltAsync(CancellationToken cancellationToken, int inventurId, Guid identifier)
        {
            string requestUrl = $"inventur/{inventurId}/gezaehlt";
            // No body is sent. The inventory id in the path and the identifier are the whole
            // request, and the server's updated inventory comes back.
            return PostObjectAsync<Model.Inventur.Inventur, MobileInventurDto>(cancellationToken, requestUrl, identifier);
        }

        public Task BucheInventurAsync(CancellationToken cancellationToken, int inventurId, Guid identifier)
        {
            string requestUrl = $"inventur/{inventurId}/buchen";
            // The post is typed to return an Inventur. This method exposes it only as a plain
            // Task, so callers learn only completion or failure.
            return PostObjectAsync<Model.Inventur.Inventur, MobileInventurDto>(cancellationToken, requestUrl, identifier);
        }

        public Task<Model.Inventur.Inventur> CreateInventurAsync(CancellationToken cancellationToken, int anzahlPlatz, Guid identifier)
        {
            string requestUrl = $"inventur?anzahlPlatz={anzahlPlatz}";
            // The requested number of places travels as the anzahlPlatz query value. For example,
            // 25 gives "inventur?anzahlPlatz=25".
            return PostObjectAsync<Model.Inventur.Inventur, MobileInventurDto>(cancellationToken, requestUrl, identifier);
        }

        public Task<Model.Inventur.Inventur> CreateSingleInventurAsync(CancellationToken cancellationToken, int lagerplatzKey, Guid identifier)
        {
            string requestUrl = $"inventur/warenlagerplatz/{lagerplatzKey}";
            return PostObjectAsync<Model.Inventur.Inventur, MobileInventurDto>(cancellationToken, requestUrl, identifier);
        }

        public Task<Model.Inventur.Inventur> AbortInventurAsync(CancellationToken cancellationToken, int inventurId, AutoStoreWarenBuchung autoStoreWarenBuchung, Guid identifier)
        {
            string requestUrl = $"inventur/{inventurId}/abort";

            // Unlike the other posts here, abort sends an AutoStoreWarenBuchung body and expects
            // an Inventur back.
            return PostObjectAsync<AutoStoreWarenBuchung, MobileAutoStoreWarenBuchungDto, Model.Inventur.Inventur, MobileInventurDto>(cancellationToken, requestUrl, autoStoreWarenBuchung, identifier, compress: false);
        }

        public Task<LagerPlatzInventurDaten> AddLagerPlatzAsync(CancellationToken cancellationToken, int inventurId, string lagerPlatzName, Guid identifier)
        {
            string requestUrl = $"inventur/{inventurId}/addWarenLagerPlatz?name={Encode(lagerPlatzName)}";
            return PostObjectAsync<LagerPlatzInventurDaten, MobileLagerPlatzInventurDatenDto>(cancellationToken, requestUrl, identifier);
        }

        public Task SetInventurForPlatzAsync(CancellationToken cancellationToken, int lagerplatzKey, AutoStoreWarenBuchung autoStoreWarenBuchung, Guid identifier)
        {
            const string requestUrl = "inventur/warenlagerplatz/{0}/complete";
            // string.Format fills the single placeholder. For example, lagerplatzKey 17 gives
            // "inventur/warenlagerplatz/17/complete".
            var uri = string.Format(requestUrl, lagerplatzKey);

            // The result types are object, and the method returns a plain Task, so any response
            // content is not passed on.
            return PostObjectAsync<AutoStoreWarenBuchung, MobileAutoStoreWarenBuchungDto, object, object>(cancellationToken, uri, autoStoreWarenBuchung, identifier, compress: false);
        }
    }
}
