/*
 * Posts stock bookings to "warenbuchung" endpoints: put-away, plus and minus adjustments,
 * condition changes, collective, whole-location and cross-warehouse transfers, free goods receipt,
 * returns and subset cutting. Most methods choose between two URL forms. When the WarenLagerPlatz
 * IsDescribedByName, its name goes into a query parameter; otherwise its Key becomes a path
 * segment. Each method hands the caller the base class's task directly. Because none of them is
 * async, an exception while building the URI, such as a null location, is thrown at the call and
 * not from the returned task.
 */
using CYLATRO.MobileApp.Shared.Core;
using CYLATRO.WMS.Mobile.Contracts.TransferObjects.Result;
using CYLATRO.WMS.Mobile.Contracts.TransferObjects.WarenBuchung;
using CYLATRO.WMS.MobileApp.Data.Services;
using CYLATRO.WMS.MobileApp.Model.Result;
using CYLATRO.WMS.MobileApp.Model.WarenBuchung;
using CYLATRO.WMS.MobileApp.Model.WarenLagerPlatz;
using System.Threading;
using System.Threading.Tasks;

namespace CYLATRO.WMS.MobileApp.Data.Providers.Server
{
    public class WarenBuchungService : RestClientService, IWarenBuchungService
    {
        public WarenBuchungService(IServiceProvider serviceProvider) : base(serviceProvider)
        {
        }

        public Task<EinlagerungResult> EinlagerungAsync(CancellationToken cancellationToken, WarenLagerPlatz platz,
            WMS.MobileApp.Model.WarenBuchung.Einlagerung einlagerung, bool ignoreWarnings, System.Guid identifier)
        {
            // With a named location "A-01" and ignoreWarnings true, the result is
            // "warenbuchung/einlagern?warenlagerplatz=" plus the encoded name plus
            // "&ignoreWarnings=True". A bool interpolates as True or False. With key 17 instead,
            // the result is "warenbuchung/warenlagerplatz/17/einlagern?ignoreWarnings=True".
            var restUri = platz.IsDescribedByName() ?
                $"warenbuchung/einlagern?warenlagerplatz={Encode(platz.Name)}&ignoreWarnings={ignoreWarnings}"
                :
                $"warenbuchung/warenlagerplatz/{platz.Key}/einlagern?ignoreWarnings={ignoreWarnings}";

            // The put-away body is sent as MobileEinlagerungDto. The answer is read through
            // MobileSammelBuchungResultDto, the same result pairing that UmlagerungAsync uses.
            Task<EinlagerungResult> response = PostObjectAsync<WMS.MobileApp.Model.WarenBuchung.Einlagerung, MobileEinlagerungDto, EinlagerungResult, MobileSammelBuchungResultDto>(cancellationToken,
                restUri, einlagerung, identifier);
            return response;
        }

        public Task<WarenBuchungSuccessfull> PlusbuchungAsync(CancellationToken token, WarenLagerPlatz lagerPlatz, SingleWarenBuchung warenBuchung, bool ignoreWarnings, System.Guid identifier)
        {
            // The same name-or-key choice as for put-away, but on the plusbuchung segment.
            var restUri = lagerPlatz.IsDescribedByName() ?
                $"warenbuchung/plusbuchung?warenlagerplatz={Encode(lagerPlatz.Name)}&ignoreWarnings={ignoreWarnings}"
                :
                $"warenbuchung/warenlagerplatz/{lagerPlatz.Key}/plusbuchung?ignoreWarnings={ignoreWarnings}";

            var response = PostObjectAsync<SingleWarenBuchung, MobileSingleWarenBuchungDto, WarenBuchungSuccessfull, MobileWarenBuchungSuccessfullDto>(token, restUri, warenBuchung, identifier);
            return response;
        }

        public Task<WarenBuchungSuccessfull> MinusbuchungAsync(CancellationToken token, WarenLagerPlatz lagerPlatz, SingleWarenBuchung warenBuchung, System.Guid identifier)
        {
            // Neither form carries an ignoreWarnings parameter, so a minus booking gives the
            // caller no way to pass that flag.
            var restUri = lagerPlatz.IsDescribedByName() ?
                $"warenbuchung/minusbuchung?warenlagerplatz={Encode(lagerPlatz.Name)}"
                :
                $"warenbuchung/warenlagerplatz/{lagerPlatz.Key}/minusbuchung";

            var response = PostObjectAsync<SingleWarenBuchung, MobileSingleWarenBuchungDto, WarenBuchungSuccessfull, MobileWarenBuchungSuccessfullDto>(token, restUri, warenBuchung, identifier);
            return response;
        }

        public Task<WarenBuchungSuccessfull> ArtikelzustandAsync(CancellationToken token, int lagerPlatzKey, int artikelZustand, WarenBuchungArtikelZustand warenBuchung, System.Guid identifier)
        {
            // The location is addressed only by key and never by name, and ignoreWarnings is
            // always false. Key 5 with condition 2 gives
            // "warenbuchung/warenlagerplatz/5/zustand/2?ignoreWarnings=false".
            var restUri = string.Format("warenbuchung/warenlagerplatz/{0}/zustand/{1}?ignoreWarnings=false", lagerPlatzKey, artikelZustand);
 
            var response = PostObjectAsync<WarenBuchungArtikelZustand, MobileWarenBuchungArtikelZustandDto, WarenBuchungSuccessfull, MobileWarenBuchungSuccessfullDto>(token, restUri, warenBuchung, identifier);
            return response;
        }

        public Task<EinlagerungResult> UmlagerungAsync(CancellationToken cancellationToken, int quellplatzId,
            WarenLagerPlatz zielplatz, SammelWarenBuchung sammelWarenBuchung, bool ignoreWarnings, System.Guid identifier)
        {
            // The source is always the id in the path; only the target form varies. A named target
            // becomes the ziellagerplatz query parameter. A keyed target becomes a second path
            // segment, so source 3 and target 8 give
            // ".../warenlagerplatz/3/8/sammelumlagerung?ignoreWarnings=False" when the flag is
            // false.
            var restUri = zielplatz.IsDescribedByName() ?
                $"warenbuchung/warenlagerplatz/{quellplatzId}/sammelumlagerung?ziellagerplatz={Encode(zielplatz.Name)}&ignoreWarnings={ignoreWarnings}"
                :
                $"warenbuchung/warenlagerplatz/{quellplatzId}/{zielplatz.Key}/sammelumlagerung?ignoreWarnings={ignoreWarnings}";

            var response = PostObjectAsync<SammelWarenBuchung, MobileSammelWarenBuchungDto, EinlagerungResult, MobileSammelBuchungResultDto>(cancellationToken,
                    restUri, sammelWarenBuchung, identifier);
            return response;
        }

        public Task<PlatzWarenBuchungSuccessfull> PlatzUmlagerungAsync(CancellationToken cancellationToken, int quellplatzId,
            WarenLagerPlatz zielplatz, PlatzWarenBuchung platzWarenBuchung, bool ignoreWarnings, System.Guid identifier)
        {
            // The same source-and-target pattern as the collective transfer, on the
            // platzumlagerung segment and with its own DTO pair.
            var restUri = zielplatz.IsDescribedByName() ?
                $"warenbuchung/warenlagerplatz/{quellplatzId}/platzumlagerung?ziellagerplatz={Encode(zielplatz.Name)}&ignoreWarnings={ignoreWarnings}"
                :
                $"warenbuchung/warenlagerplatz/{quellplatzId}/{zielplatz.Key}/platzumlagerung?ignoreWarnings={ignoreWarnings}";

            return PostObjectAsync<PlatzWarenBuchung, MobilePlatzWarenBuchungDto, PlatzWarenBuchungSuccessfull, MobilePlatzWarenBuchungSuccessfullDto>(cancellationToken,
                    restUri, platzWarenBuchung, identifier);
        }

        public Task<LagerWarenBuchungSuccessfull> PlatzUmlagerungInLagerAsync(CancellationToken cancellationToken, int quellplatzId,
            int zielLagerId, LagerWarenBuchung lagerWarenBuchung, System.Guid identifier)
        {
            // The target is a warehouse id, not a location, so there is no name form and no
            // ignoreWarnings parameter. Source 3 and warehouse 2 give
            // ".../warenlagerplatz/3/2/lagerumlagerung".
            var restUri = string.Format("warenbuchung/warenlagerplatz/{0}/{1}/lagerumlagerung", quellplatzId, zielLagerId);

            return PostObjectAsync<LagerWarenBuchung, MobileLagerWarenBuchungDto, LagerWarenBuchungSuccessfull, MobileLagerWarenBuchungSuccessfullDto>(cancellationToken,
                    restUri, lagerWarenBuchung, identifier);
        }

        public Task<FreierWareneingangResult> FreierWareneingangAsync(CancellationToken cancellationToken, WarenLagerPlatz platz, WMS.MobileApp.Model.WarenBuchung.Einlagerung einlagerung, bool ignoreWarnings, System.Guid identifier)
        {
            // Builds the URI the same way as EinlagerungAsync, but on the frei-einlagern segment.
            var restUri = platz.IsDescribedByName() ?
                $"warenbuchung/frei-einlagern?warenlagerplatz={Encode(platz.Name)}&ignoreWarnings={ignoreWarnings}"
                :
                $"warenbuchung/warenlagerplatz/{platz.Key}/frei-einlagern?ignoreWarnings={ignoreWarnings}";

            // The body pairing matches EinlagerungAsync, while the result is read through
            // MobileFreierWareneingangResultDto.
            Task<FreierWareneingangResult> response = PostObjectAsync<WMS.MobileApp.Model.WarenBuchung.Einlagerung, MobileEinlagerungDto, FreierWareneingangResult, MobileFreierWareneingangResultDto>(cancellationToken,
                restUri, einlagerung, identifier);
            return response;
        }


        public Task<RetoureWarenBuchungSuccessfull> RetoureAsync(
            CancellationToken cancellationToken, WarenLagerPlatz platz, int auftragId, WarenBuchungRetoure retoure, bool ignoreWarnings, System.Guid identifier)
        {
            // The same name-or-key choice, on the retoure segment.
            var restUri = platz.IsDescribedByName() ?
                $"warenbuchung/retoure?warenlagerplatz={Encode(platz.Name)}&ignoreWarnings={ignoreWarnings}"
                :
                $"warenbuchung/warenlagerplatz/{platz.Key}/retoure?ignoreWarnings={ignoreWarnings}";

            return PostObjectAsync<WarenBuchungRetoure, MobileWarenBuchungRetoureDto, RetoureWarenBuchungSuccessfull, MobileRetoureWarenBuchungSuccessfullDto>(cancellationToken,
                restUri, retoure, identifier);
        }
        
        public Task<SubsetSplitSuccessfull> TeilmengeZuschneidenAsync(CancellationToken token, int lagerPlatzId, SubsetSplit subsetSplit, System.Guid identifier)
        {
            // The location is addressed by id only, with no name form and no warnings flag.
            var restUri = string.Format("warenbuchung/warenlagerplatz/{0}/zuschneiden", lagerPlatzId);

            Task<SubsetSplitSuccessfull> response = PostObjectAsync<SubsetSplit, MobileSubsetSplitDto, SubsetSplitSuccessfull, MobileSubsetSplitSuccessfullDto>(token, restUri, subsetSplit, identifier);
            return response;
        }
    }
}
