/*
 * Builds the pick list (Pickliste) REST calls of the mobile app: starting picks, picking articles,
 * filling, swapping and repacking boxes, creating lists from templates, overviews and deletes.
 * Each method composes a route and hands it to a RestClientService helper, which sends the request
 * and maps the JSON reply to a model. Most calls that return PickDaten carry the picking sort
 * order in the query string. AddSortOptionsToUrl adds it, using either the caller's
 * PicklistenSortOptions or defaults built in the constructor from the settings. The user state is
 * only read to choose between the original and the v2 route for open pick lists.
 */
using CYLATRO.WMS.MobileApp.Data.Services;
using CYLATRO.WMS.MobileApp.Model;
using CYLATRO.WMS.MobileApp.Model.Benutzer;
using CYLATRO.WMS.MobileApp.Model.Picklisten;
using CYLATRO.WMS.MobileApp.Model.WarenBuchung;
using CYLATRO.WMS.MobileApp.Service;
using CYLATRO.WMS.Mobile.Contracts.TransferObjects.Picklisten;
using CYLATRO.WMS.Mobile.Contracts.TransferObjects.WarenBuchung;
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using IServiceProvider = CYLATRO.MobileApp.Shared.Core.IServiceProvider;

namespace CYLATRO.WMS.MobileApp.Data.Providers.Server
{
    public class PicklisteService : RestClientService, IPicklisteService
    {
        /// <summary>
        /// Read only in GetPicklistenStatusOffenAsync, to ask whether the server supports a
        /// feature.
        /// </summary>
        private readonly IUserState _userState;
        /// <summary>
        /// Sort options for calls that get none from the caller. Only PicklisteSortierung is
        /// filled, from the settings at construction; the other properties keep their default
        /// values.
        /// </summary>
        private readonly PicklistenSortOptions _defaultOptions;

        public PicklisteService(IServiceProvider serviceProvider, ISettingsData settingsData, IUserState userState) : base(serviceProvider)
        {
            _userState = userState;
            _defaultOptions = new PicklistenSortOptions { PicklisteSortierung = settingsData.PicklistenSortierung };
        }

        /// <summary>
        /// Appends the sort order, the backwards flag and the start place key as query parameters.
        /// Example: "pickliste/5/start" with sort value 2, backwards off and start key 7 becomes
        /// "pickliste/5/start?picklistenSortierung=2&amp;isBackwards=False&amp;startPlatz=7". The
        /// options are dereferenced, so callers must pass an instance; only BoxenTauschenAsync
        /// falls back to the defaults.
        /// </summary>
        private string AddSortOptionsToUrl(PicklistenSortOptions picklistenSortOptions, string url)
        {
            // A url that already holds a query, such as "?number=...", must continue with '&'. A
            // second '?' would make the sort parameters part of the previous value.
            char separator = url.Contains("?") ? '&' : '?';

            // The enum is sent as its int value and the bool in its default text form, "True" or
            // "False".
            return $"{url}{separator}" +
                $"picklistenSortierung={(int)picklistenSortOptions.PicklisteSortierung}" +
                $"&isBackwards={picklistenSortOptions.IsBackwardsPickActive}" +
                $"&startPlatz={picklistenSortOptions.StartWarenLagerPlatzKey}";
        }

        /// <inheritdoc cref="IPicklisteService.StartSammelkommmissionierungAsync(CancellationToken, int, PicklistenSortOptions)" />
        public Task<PickDaten> StartSammelkommmissionierungAsync(CancellationToken cancellationToken, int picklisteKey, PicklistenSortOptions picklistenSortOptions)
        {
            // Starts collecting picks for a known list key. The route has no query yet, so the
            // sort options open it with '?'.
            string url =
                AddSortOptionsToUrl(picklistenSortOptions, $"pickliste/{picklisteKey}/start");

            // request async
            return GetObjectAsync<PickDaten, MobilePickDatenDto>(cancellationToken, url);
        }

        /// <inheritdoc cref="IPicklisteService.StartSammelkommmissionierungAsync(CancellationToken, string, PicklistenSortOptions)" />
        public Task<PickDaten> StartSammelkommmissionierungAsync(CancellationToken cancellationToken, string number, PicklistenSortOptions picklistenSortOptions)
        {
            // Same start, but the list is found by its number. The encoded number already opens
            // the query, so the sort options follow with '&'.
            string url =
                AddSortOptionsToUrl(picklistenSortOptions, $"pickliste/start?number={Encode(number)}");

            // request async
            return GetObjectAsync<PickDaten, MobilePickDatenDto>(cancellationToken, url);
        }

        /// <inheritdoc cref="IPicklisteService.StartRollendeKommissionierungAsync(CancellationToken, int, PicklistenSortOptions)" />
        public Task<PickDaten> StartRollendeKommissionierungAsync(CancellationToken cancellationToken, int kommissionierwagenId, PicklistenSortOptions picklistenSortOptions)
        {
            // Starts rolling picking for the given kommissionierwagenId, with the caller's sort
            // options appended.
            var url = AddSortOptionsToUrl(picklistenSortOptions, $"pickliste/kommissionierwagen/{kommissionierwagenId}/start");

            // request async
            return GetObjectAsync<PickDaten, MobilePickDatenDto>(cancellationToken, url);
        }

        /// <inheritdoc cref="IPicklisteService.StartBoxenFuellenAsync(CancellationToken, string)" />
        public Task<BoxenFuellenDaten> StartBoxenFuellenAsync(CancellationToken cancellationToken, string number)
        {
            // Box filling takes no sort options; only the encoded number is in the query.
            string url = $"pickliste/boxenfuellen/start?number={Encode(number)}";

            // request async
            return GetObjectAsync<BoxenFuellenDaten, MobileBoxenFuellenDatenDto>(cancellationToken, url);
        }

        /// <inheritdoc cref="IPicklisteService.PickArtikelAsync"/>
        public Task<PickDaten> PickArtikelAsync(CancellationToken cancellationToken, int picklistenId, PickArtikelInfo artikelInfo, PicklistenSortOptions picklistenSortOptions, Guid identifier)
        {
            // Posts one picked article and maps the reply to PickDaten. It sends the same sort
            // parameters as the start calls.
            string url = AddSortOptionsToUrl(picklistenSortOptions, $"pickliste/{picklistenId}/pickArtikel");

            // request async
            return PostObjectAsync<PickArtikelInfo, MobilePickArtikelInfoDto, PickDaten, MobilePickDatenDto>(cancellationToken, url, artikelInfo, identifier);
        }

        /// <inheritdoc cref="IPicklisteService.FuelleBoxAsync" />
        public Task<BoxenFuellenDaten> FuelleBoxAsync(CancellationToken cancellationToken, int picklistenId, BoxenFuellenArtikelInfo artikelInfo, Guid identifier)
        {
            // No sort options here. The article info is mapped to its DTO and the reply to
            // BoxenFuellenDaten.
            string url = $"pickliste/{ picklistenId }/fuelleBox";

            // request async
            return PostObjectAsync<BoxenFuellenArtikelInfo, MobileBoxenFuellenArtikelInfoDto, BoxenFuellenDaten, MobileBoxenFuellenDatenDto>(cancellationToken, url, artikelInfo, identifier);
        }

        /// <inheritdoc cref="IPicklisteService.SelectBoxAsync(CancellationToken, int, BoxenFuellenArtikelInfo, Guid)" />
        public Task SelectBoxAsync(CancellationToken cancellationToken, int picklistenId, BoxenFuellenArtikelInfo artikelInfo, Guid identifier)
        {
            // The result types are string/string, so the reply is read as a JSON string. That
            // result is not exposed, because the method returns a plain Task that only signals
            // completion or an exception.
            string url = $"pickliste/{ picklistenId }/selectBox";

            // request async
            return PostObjectAsync<BoxenFuellenArtikelInfo, MobileBoxenFuellenArtikelInfoDto, string, string>(cancellationToken, url, artikelInfo, identifier);
        }

        /// <inheritdoc cref="IPicklisteService.GetPicklistenStatusOffenAsync"/>
        public Task<List<Pickliste>> GetPicklistenStatusOffenAsync(CancellationToken cancellationToken)
        {
            // Servers that report the PicklistenInBearbeitung feature get the "v2" route, other
            // servers the original one. Both replies map to the same Pickliste model.
            var url = _userState.CanServerSupportFeature(FeatureFlags.PicklistenInBearbeitung) ? $"pickliste/offen/v2" : $"pickliste/offen";

            // request async
            return GetListAsync<Pickliste, MobilePicklisteDto>(cancellationToken, url);
        }

        /// <inheritdoc cref="IPicklisteService.GetPicklistenStatusBoxenFertigAsync"/>
        public Task<List<Pickliste>> GetPicklistenStatusBoxenFertigAsync(CancellationToken cancellationToken)
        {
            var url = $"pickliste/boxenFertig";

            // request async
            return GetListAsync<Pickliste, MobilePicklisteDto>(cancellationToken, url);
        }

        /// <inheritdoc cref="IPicklisteService.GetPicklistenVorlagenAsync(CancellationToken, int, string)"/>
        public Task<List<PicklistenVorlage>> GetPicklistenVorlagenAsync(CancellationToken cancellationToken, int kommissionierwagenId = 0, string bestellNumber = null)
        {
            // The filter is only added for a non-blank number; for example "A 1" becomes
            // "&bestellNumber=A+1". Null, empty or whitespace input sends no parameter.
            string bestellNumberFilter = string.IsNullOrWhiteSpace(bestellNumber)
               ? string.Empty
               : "&bestellNumber=" + Encode(bestellNumber);
            // kommissionierwagenId is always sent, as 0 when the caller keeps the default.
            string url = $"pickliste/vorlage?kommissionierwagenId={kommissionierwagenId}{bestellNumberFilter}";

            // request async
            return GetListAsync<PicklistenVorlage, MobilePicklistenVorlageDto>(cancellationToken, url);
        }

        /// <inheritdoc cref="IPicklisteService.GetPicklistenVorlagenAnzahlAsync"/>
        public Task<PicklistenVorlage> GetPicklistenVorlagenAnzahlAsync(CancellationToken cancellationToken, int picklistenVorlageId)
        {
            // The count comes back as a PicklistenVorlage model built from the same DTO type as
            // the template list.
            var url = $"pickliste/vorlage/{picklistenVorlageId}/anzahl";

            // request async
            return GetObjectAsync<PicklistenVorlage, MobilePicklistenVorlageDto>(cancellationToken, url);
        }

        /// <inheritdoc cref="IPicklisteService.CreatePicklisteAsync(CancellationToken, int, Guid, int)" />
        public Task<PickDaten> CreatePicklisteAsync(CancellationToken cancellationToken, int picklistenVorlageId, Guid identifier, int auftrag = 0)
        {
            // Creates a pick list from a template using the default sort options. auftrag is
            // always in the query (0 by default), so the sort parameters follow with '&'. The
            // two-type PostObjectAsync overload posts no body.
            var url = AddSortOptionsToUrl(_defaultOptions, $"pickliste/vorlage/{picklistenVorlageId}?auftrag={auftrag}");

            // request async
            return PostObjectAsync<PickDaten, MobilePickDatenDto>(cancellationToken, url, identifier);
        }

        /// <inheritdoc cref="IPicklisteService.CreateRollendeKommissionierungPicklisteAsync(CancellationToken, int, int, Guid)" />
        public Task<PickDaten> CreateRollendeKommissionierungPicklisteAsync(CancellationToken cancellationToken, int picklistenVorlageId, int kommissionierwagenId, Guid identifier)
        {
            // Same as above for rolling picking, with the template id and cart id in the path.
            // There is no query yet, so the sort options start with '?'.
            var url = AddSortOptionsToUrl(_defaultOptions, $"pickliste/vorlage/{picklistenVorlageId}/kommissionierwagen/{kommissionierwagenId}");

            // request async
            return PostObjectAsync<PickDaten, MobilePickDatenDto>(cancellationToken, url, identifier);
        }

        /// <inheritdoc cref="IPicklisteService.GetPickDetailsAsync" />
        public Task<PickDetails> GetPickDetailsAsync(CancellationToken cancellationToken, int picklisteId, int artikelId, int platzId)
        {
            // All three ids are path segments. The result is one PickDetails, or null when the
            // client returns no content.
            var url = $"pickliste/{picklisteId}/artikel/{artikelId}/warenlagerplatz/{platzId}/details";

            // request async
            return GetObjectAsync<PickDetails, MobilePickDetailsDto>(cancellationToken, url);
        }

        /// <inheritdoc cref="IPicklisteService.BoxenTauschenAsync"/>
        public Task<PickDaten> BoxenTauschenAsync(CancellationToken cancellationToken, int picklistenId, int firstBoxId, int secondBoxId, PicklistenSortOptions picklistenSortOptions)
        {
            // The only method here that accepts null sort options; it substitutes _defaultOptions.
            var url = AddSortOptionsToUrl(picklistenSortOptions ?? _defaultOptions, $"pickliste/{picklistenId}/boxentauschen/{firstBoxId}/{secondBoxId}");

            // request async
            return GetObjectAsync<PickDaten, MobilePickDatenDto>(cancellationToken, url);
        }

        /// <inheritdoc cref="IPicklisteService.BoxenUmpackenAsync" />
        public Task<PickDaten> BoxenUmpackenAsync(CancellationToken cancellationToken, int kommissionierwagenId, int sourceBoxId, int targetBoxId)
        {
            // Repacking is a GET with both box ids in the path and, unlike BoxenTauschenAsync, no
            // sort options.
            var url = $"pickliste/kommissionierwagen/{kommissionierwagenId}/boxenumpacken/{sourceBoxId}/{targetBoxId}";

            // request async
            return GetObjectAsync<PickDaten, MobilePickDatenDto>(cancellationToken, url);
        }

        /// <inheritdoc cref="IPicklisteService.DeleteWms2LightAsync" />
        public Task<bool> DeleteWms2LightAsync(CancellationToken cancellationToken, int picklisteId)
        {
            // Returns the bool that the rest client reports for the DELETE.
            string url = $"pickliste/{picklisteId}/Wms2Light";

            // request async
            return DeleteObjectAsync(cancellationToken, url);
        }

        /// <inheritdoc cref="IPicklisteService.PicklisteOverviewAsync"/>
        public Task<List<PicklistenPosInUebersicht>> PicklisteOverviewAsync(CancellationToken cancellationToken, int picklisteId, PicklistenSortOptions picklistenSortOptions)
        {
            // The overview request carries the caller's sort options, like the pick calls.
            string url = AddSortOptionsToUrl(picklistenSortOptions, $"pickliste/{picklisteId}/overview");

            return GetListAsync<PicklistenPosInUebersicht, MobilePicklistenPosInUebersichtDto>(cancellationToken, url);
        }

        /// <inheritdoc cref="IPicklisteService.ResetPicklisteStatusAsync" />
        public Task ResetPicklisteStatusAsync(CancellationToken cancellationToken, int picklisteId, PicklistenStatus status, Guid identifier)
        {
            // The status enum is sent as its int value. The object/object PostObjectAsync overload
            // posts no body, and its result is not returned.
            var url = $"pickliste/{picklisteId}/resetStatus?status={(int)status}";

            // request async
            return PostObjectAsync<object, object>(cancellationToken, url, identifier);
        }

        /// <inheritdoc cref="IPicklisteService.LagerplatzTauschenAsync"/>
        public Task<PickDaten> LagerplatzTauschenAsync(CancellationToken cancellationToken, int picklistePosId, int lagerPlatzId, PicklistenSortOptions picklistenSortOptions)
        {
            // Swapping a position's storage place sends the caller's sort options and maps the
            // reply to PickDaten.
            string url = AddSortOptionsToUrl(picklistenSortOptions, $"pickliste/position/{picklistePosId}/lagerplatzTauschen/{lagerPlatzId}");

            return GetObjectAsync<PickDaten, MobilePickDatenDto>(cancellationToken, url);
        }

        /// <inheritdoc cref="IPicklisteService.GetPicklistenSubsetsForSubsetAsync"/>
        public Task<List<SubsetAuftrag>> GetPicklistenSubsetsForSubsetAsync(CancellationToken cancellationToken, int picklistenPosId, string subsetNumber)
        {
            // The subset number is encoded into the query so that spaces or '&' cannot break it.
            string url = $"pickliste/position/{picklistenPosId}/subsets?subsetNumber={Encode(subsetNumber)}";

            return GetListAsync<SubsetAuftrag, MobileSubsetAuftragDto>(cancellationToken, url);
        }

        /// <inheritdoc cref="IPicklisteService.PicklistenPosPlaetzeAsync"/>
        public Task<List<PicklistenPosPlaetze>> PicklistenPosPlaetzeAsync(CancellationToken cancellationToken, int picklisteId)
        {
            // Uses the default sort options, because this method takes none from the caller.
            string url = AddSortOptionsToUrl(_defaultOptions, $"pickliste/{picklisteId}/warenlagerplatz");

            return GetListAsync<PicklistenPosPlaetze, MobilePicklistenPosPlaetzeDto>(cancellationToken, url);
        }

        /// <inheritdoc cref="IPicklisteService.DeletePicklisteAsync" />
        public Task DeletePicklisteAsync(CancellationToken cancellationToken, int picklistenId)
        {
            // Unlike DeleteWms2LightAsync, this drops the bool from DeleteObjectAsync, because the
            // method returns a plain Task.
            string url = $"pickliste/{picklistenId}";

            // request async
            return DeleteObjectAsync(cancellationToken, url);
        }

        /// <inheritdoc cref="IPicklisteService.DeletePicklisteFromKommissionierwagenAsync" />
        public Task DeletePicklisteFromKommissionierwagenAsync(CancellationToken cancellationToken, int kommissionierwagenId)
        {
            // Same plain-Task DELETE, but addressed by kommissionierwagenId instead of a pick list
            // id.
            string url = $"pickliste/kommissionierwagen/{kommissionierwagenId}";

            // request async
            return DeleteObjectAsync(cancellationToken, url);
        }

        /// <inheritdoc cref="IPicklisteService.RequestBinAsync" />
        public Task RequestBinAsync(CancellationToken cancellationToken, int picklisteId, int picklistePosId)
        {
            // The bin request is a GET whose reply is read as object and not passed on; only
            // completion or an exception reaches the caller.
            string url = $"pickliste/{picklisteId}/position/{picklistePosId}/request_bin";

            // request async
            return GetObjectAsync<object, object>(cancellationToken, url);
        }
    }
}
