/*
 * Declares the stock booking calls on storage places: put-away, plus and minus bookings, article
 * condition changes, moves of articles or whole places, free goods receipt, returns and subset
 * splitting. Every call takes a cancellation token first and a Guid identifier last. Each returns
 * a result type specific to its booking. The put-away, plus, move, place-move, free goods receipt
 * and return calls take an ignoreWarnings flag. The minus, condition, move-into-warehouse and
 * subset-split calls do not.
 */
using CYLATRO.WMS.MobileApp.Model.Result;
using CYLATRO.WMS.MobileApp.Model.WarenBuchung;
using CYLATRO.WMS.MobileApp.Model.WarenLagerPlatz;
using System;
using System.Threading;
using System.Threading.Tasks;

namespace CYLATRO.WMS.MobileApp.Data.Services
{
    /// <summary>
    /// WarenBuchung Service Interface
    /// </summary>
    public interface IWarenBuchungService
    {
        /// <summary>
        /// Takes the same parameters as FreierWareneingangAsync but returns EinlagerungResult
        /// instead of FreierWareneingangResult.
        /// </summary>
        Task<EinlagerungResult> EinlagerungAsync(CancellationToken cancellationToken, WarenLagerPlatz platz, Einlagerung einlagerung, bool ignoreWarnings, Guid identifier);

        Task<WarenBuchungSuccessfull> PlusbuchungAsync(CancellationToken token, WarenLagerPlatz lagerPlatz, SingleWarenBuchung warenBuchung, bool ignoreWarnings, Guid identifier);
        Task<WarenBuchungSuccessfull> MinusbuchungAsync(CancellationToken token, WarenLagerPlatz lagerPlatz, SingleWarenBuchung warenBuchung, Guid identifier);
        /// <summary>
        /// Names the place by its integer key rather than by a WarenLagerPlatz object, and the new
        /// condition as an int.
        /// </summary>
        Task<WarenBuchungSuccessfull> ArtikelzustandAsync(CancellationToken token, int lagerPlatzKey, int artikelZustand, WarenBuchungArtikelZustand warenBuchung, Guid identifier);
        /// <summary>
        /// The source place is passed as an id and the target as a full WarenLagerPlatz.
        /// </summary>
        Task<EinlagerungResult> UmlagerungAsync(CancellationToken cancellationToken, int quellplatzId, WarenLagerPlatz zielplatz, SammelWarenBuchung sammelWarenBuchung, bool ignoreWarnings, Guid identifier);
        Task<PlatzWarenBuchungSuccessfull> PlatzUmlagerungAsync(CancellationToken cancellationToken, int quellplatzId, WarenLagerPlatz zielplatz, PlatzWarenBuchung platzWarenBuchung, bool ignoreWarnings, Guid identifier);
        /// <summary>
        /// The target here is a warehouse id rather than a storage place.
        /// </summary>
        Task<LagerWarenBuchungSuccessfull> PlatzUmlagerungInLagerAsync(CancellationToken cancellationToken, int quellplatzId, int zielLagerId, LagerWarenBuchung lagerWarenBuchung, Guid identifier);
        Task<FreierWareneingangResult> FreierWareneingangAsync(CancellationToken cancellationToken, WarenLagerPlatz platz, Einlagerung einlagerung, bool ignoreWarnings, Guid identifier);
        Task<RetoureWarenBuchungSuccessfull> RetoureAsync(CancellationToken cancellationToken, WarenLagerPlatz platz, int auftragId, WarenBuchungRetoure retoure, bool ignoreWarnings, Guid identifier);
        Task<SubsetSplitSuccessfull> TeilmengeZuschneidenAsync(CancellationToken token, int lagerPlatzId, SubsetSplit subsetSplit, Guid identifier);
    }
}
