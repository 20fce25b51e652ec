/*
 * Declares the asynchronous calls for picking. They start or create pick lists in several modes
 * (by key or number, by picking cart, or as box filling), record picked or box-filled articles,
 * move boxes and storage places, and list, reset or delete pick lists. Every call takes a
 * CancellationToken as its first argument. Most calls that return PickDaten also take
 * PicklistenSortOptions. Some state-changing calls also take a Guid identifier with their data.
 */
using CYLATRO.WMS.MobileApp.Model.Picklisten;
using CYLATRO.WMS.MobileApp.Model.WarenBuchung;
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace CYLATRO.WMS.MobileApp.Data.Services
{
    public interface IPicklisteService
    {
        /// <summary>
        /// The two overloads start the same mode: this one from an integer pick list key, the next
        /// from a string number.
        /// </summary>
        Task<PickDaten> StartSammelkommmissionierungAsync(CancellationToken cancellationToken, int picklisteKey, PicklistenSortOptions picklistenSortOptions);
        Task<PickDaten> StartSammelkommmissionierungAsync(CancellationToken cancellationToken, string number, PicklistenSortOptions picklistenSortOptions);
        /// <summary>
        /// Keyed by a picking cart id, which BoxenUmpackenAsync and
        /// DeletePicklisteFromKommissionierwagenAsync also take.
        /// </summary>
        Task<PickDaten> StartRollendeKommissionierungAsync(CancellationToken cancellationToken, int kommissionierwagenId, PicklistenSortOptions picklistenSortOptions);
        /// <summary>
        /// Box filling returns BoxenFuellenDaten rather than PickDaten, the same type
        /// FuelleBoxAsync returns.
        /// </summary>
        Task<BoxenFuellenDaten> StartBoxenFuellenAsync(CancellationToken cancellationToken, string number);
        Task<PickDaten> PickArtikelAsync(CancellationToken cancellationToken, int picklistenId, PickArtikelInfo artikelInfo, PicklistenSortOptions picklistenSortOptions, Guid identifier);
        Task<BoxenFuellenDaten> FuelleBoxAsync(CancellationToken cancellationToken, int picklistenId, BoxenFuellenArtikelInfo artikelInfo, Guid identifier);
        /// <summary>
        /// Takes the same arguments as FuelleBoxAsync but returns no data.
        /// </summary>
        Task SelectBoxAsync(CancellationToken cancellationToken, int picklistenId, BoxenFuellenArtikelInfo artikelInfo, Guid identifier);
        Task<List<Pickliste>> GetPicklistenStatusOffenAsync(CancellationToken cancellationToken);
        Task<List<Pickliste>> GetPicklistenStatusBoxenFertigAsync(CancellationToken cancellationToken);
        /// <summary>
        /// Both filters are optional and default to 0 and null, so a call with only the token
        /// passes neither a cart id nor an order number.
        /// </summary>
        Task<List<PicklistenVorlage>> GetPicklistenVorlagenAsync(CancellationToken cancellationToken, int kommissionierwagenId = 0, string bestellNumber = null);
        Task<PicklistenVorlage> GetPicklistenVorlagenAnzahlAsync(CancellationToken cancellationToken, int picklistenVorlageId);
        /// <summary>
        /// The order argument defaults to 0 when the caller gives none.
        /// </summary>
        Task<PickDaten> CreatePicklisteAsync(CancellationToken cancellationToken, int picklistenVorlageId, Guid identifier, int auftrag = 0);
        Task<PickDaten> CreateRollendeKommissionierungPicklisteAsync(CancellationToken cancellationToken, int picklistenVorlageId, int kommissionierwagenId, Guid identifier);
        Task<PickDetails> GetPickDetailsAsync(CancellationToken cancellationToken, int picklisteId, int artikelId, int platzId);
        /// <summary>
        /// Swaps two boxes of one pick list and returns the refreshed PickDaten in the given sort
        /// order.
        /// </summary>
        Task<PickDaten> BoxenTauschenAsync(CancellationToken cancellationToken, int picklistenId, int firstBoxId, int secondBoxId, PicklistenSortOptions picklistenSortOptions);
        /// <summary>
        /// Unlike BoxenTauschenAsync, this works on a picking cart rather than a pick list and
        /// takes no sort options.
        /// </summary>
        Task<PickDaten> BoxenUmpackenAsync(CancellationToken cancellationToken, int kommissionierwagenId, int sourceBoxId, int targetBoxId);
        /// <summary>
        /// Reports the outcome as a bool, while the other delete calls return a plain Task.
        /// </summary>
        Task<bool> DeleteWms2LightAsync(CancellationToken cancellationToken, int picklisteId);
        Task<List<PicklistenPosInUebersicht>> PicklisteOverviewAsync(CancellationToken cancellationToken, int picklisteId, PicklistenSortOptions picklistenSortOptions);
        Task ResetPicklisteStatusAsync(CancellationToken cancellationToken, int picklisteId, PicklistenStatus status, Guid identifier);
        /// <summary>
        /// Works on a single pick list position and a new storage place key, and returns PickDaten
        /// sorted as requested.
        /// </summary>
        Task<PickDaten> LagerplatzTauschenAsync(CancellationToken cancellationToken, int picklistePosId, int lagerPlatzId, PicklistenSortOptions picklistenSortOptions);
        Task<List<SubsetAuftrag>> GetPicklistenSubsetsForSubsetAsync(CancellationToken cancellationToken, int picklistenPosId, string subsetNumber);
        Task<List<PicklistenPosPlaetze>> PicklistenPosPlaetzeAsync(CancellationToken cancellationToken, int picklisteId);
        Task RequestBinAsync(CancellationToken cancellationToken, int picklisteId, int picklistePosId);
        Task DeletePicklisteAsync(CancellationToken cancellationToken, int picklistenId);
        Task DeletePicklisteFromKommissionierwagenAsync(CancellationToken cancellationToken, int kommissionierwagenId);
    }
}
