/*
 * Declares the service contracts the mobile warehouse app's data layer calls for articles,
 * AutoStore ports, orders, boxes, dashboard figures, diagnostics, printing, images, search, stock
 * counts, storage places, delivery notices, suppliers and replenishment. Every method is
 * asynchronous and takes a CancellationToken as its first parameter, so a caller can stop any
 * request the same way. Methods that submit a change or a new record also take a Guid identifier
 * as their last parameter; lookups do not. Many list queries are paged through start and length
 * parameters with defaults, usually 0 and 5 or 0 and 10.
 */
using CYLATRO.WMS.MobileApp.Model.Artikel;
using CYLATRO.WMS.MobileApp.Model.AutoStore;
using CYLATRO.WMS.MobileApp.Model.Bestellung;
using CYLATRO.WMS.MobileApp.Model.BoxPlatz;
using CYLATRO.WMS.MobileApp.Model.Dashboard;
using CYLATRO.WMS.MobileApp.Model.Drucken;
using CYLATRO.WMS.MobileApp.Model.Image;
using CYLATRO.WMS.MobileApp.Model.Info;
using CYLATRO.WMS.MobileApp.Model.Inventur;
using CYLATRO.WMS.MobileApp.Model.LieferAvis;
using CYLATRO.WMS.MobileApp.Model.Lieferant;
using CYLATRO.WMS.MobileApp.Model.Picklisten;
using CYLATRO.WMS.MobileApp.Model.Picklisten.Nachschub;
using CYLATRO.WMS.MobileApp.Model.Result;
using CYLATRO.WMS.MobileApp.Model.WarenLagerPlatz;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading;
using System.Threading.Tasks;
using CYLATRO.WMS.MobileApp.Model;
using CYLATRO.MobileApp.Shared.Core.Model.Diagnostics;

namespace CYLATRO.WMS.MobileApp.Data.Services
{
    /// <summary>
    /// Article lookups and changes; most list methods page with start = 0 and length = 5 unless the
    /// caller passes other values.
    /// </summary>
    public interface IArtikelService
    {
        Task<List<Artikel>> FindArtikelByArtikelSpeicherAsync(CancellationToken cancellationToken, string artikelSpeicher);
        /// <summary>
        /// searchKeyWord is required here, unlike the Bestellung variants below where it defaults
        /// to null; FindArtikelBySearchKeyWordAsync(token, "x") asks for start 0, length 5.
        /// </summary>
        Task<List<Artikel>> FindArtikelBySearchKeyWordAsync(CancellationToken cancellationToken, string searchKeyWord, int start = 0, int length = 5);
        /// <summary>
        /// Omitting searchKeyWord passes null, so callers may page through a Bestellung's open
        /// articles without any filter.
        /// </summary>
        Task<List<ArtikelFromBestellung>> FindAllOpenArtikelFromBestellungAsync(CancellationToken cancellationToken, int bestellungId, string searchKeyWord = null, int start = 0, int length = 5);
        Task<List<ArtikelFromBestellung>> FindAllOpenArtikelFromOpenBestellungenByLieferantenAsync(CancellationToken cancellationToken, int lieferantId, string searchKeyWord = null, int start = 0, int length = 5);
        Task<List<ArtikelMitEinlagerungen>> FindAllWarehousedArtikelFromBestellungAsync(CancellationToken cancellationToken, int bestellungId, int start = 0, int length = 5);
        Task<List<ArtikelMitEinlagerungen>> FindAllWarehousedArtikelFromOpenBestellungenByLieferantenAsync(CancellationToken cancellationToken, int lieferantenId, int start = 0, int length = 5);
        /// <summary>
        /// The article list for a place comes back with MHD and Charge data attached, paged like
        /// the other lookups.
        /// </summary>
        Task<List<ArtikelAufPlatzMitMhdChargen>> GetAllArtikelAufWarenLagerPlatzAsync(CancellationToken cancellationToken, int platzId, string searchKeyWord = null, int start = 0, int length = 5);
        /// <summary>
        /// Identifies the place by its name string, while the neighbouring methods take a numeric
        /// platzId.
        /// </summary>
        Task<PlatzAndArtikelMitMhdChargen> GetArtikelByIdAndLagerplatzAsync(CancellationToken cancellationToken, int artikelId, string lagerplatzName);
        Task<List<ArtikelWithZustandAufWarenLagerPlatzItem>> GetAllArtikelWithZustandAufWarenLagerPlatzAsync(CancellationToken cancellationToken, int platzId, string searchKeyWord = null, int start = 0, int length = 5);
        Task<List<ArtikelInBox>> GetAllArtikelInBoxAsync(CancellationToken cancellationToken, int platzId, int start = 0, int length = 5);
        Task<List<ArtikelDetail>> GetAllArtikelDetailsAsync(CancellationToken cancellationToken, int artikelId);
        /// <summary>
        /// Returns the whole list in one call: there are no start or length parameters, only the
        /// list type, start place, sort field, sort direction and the fifo and mhd switches.
        /// </summary>
        Task<List<ArtikelAufNachschubliste>> GetAllArtikelAufNachschublisteAsync(CancellationToken cancellationToken, NachschublisteType type, int startplatz, NachschubSortierung sortierung, SortDirection direction, bool fifo, bool mhd);
        Task<List<Artikel>> FindLieferantenArtikelAsync(CancellationToken cancellationToken, int lieferantKey, string artikelSpeicher);
        /// <summary>
        /// Returns a plain Task with no value, so the caller only learns success or failure from
        /// the task itself.
        /// </summary>
        Task ChangeArtikelDetailsAsync(CancellationToken cancellationToken, int artikelId, ArtikelDetail artikelDetail, Guid identifier);
        Task<List<BuchenArtikel>> GetAusbuchenArtikelAsync(CancellationToken cancellationToken, int inventurId, int start = 0, int length = 5);
        Task<List<BuchenArtikel>> GetEinbuchenArtikelAsync(CancellationToken cancellationToken, int inventurId, int start = 0, int length = 5);
        /// <summary>
        /// Unlike the other finders, searchKeyword, start and length all have no defaults and must
        /// be given on every call.
        /// </summary>
        Task<List<ArtikelWithRetourenStatus>> FindAllArtikelFromAuftragAsync(CancellationToken cancellationToken, int auftragId, string searchKeyword, int start, int length);
        Task<ArtikelSubsetPositionDefinition> GetTeilmengenDefinitionAsync(CancellationToken cancellationToken, int artikelId);
        /// <summary>
        /// The calculation request travels as one object and the call carries a Guid, so it counts
        /// among the submitting methods even though it returns computed values.
        /// </summary>
        Task<ArtikelSubsetCalculationResponse> CalculateTeilmengenValuesAsync(CancellationToken cancellationToken, int artikelId, ArtikelSubsetCalculationRequest request, Guid identifier);
        /// <summary>
        /// Stock for a subset is addressed by three values together: the article id, the storage
        /// place id and the subset number string.
        /// </summary>
        Task<ArtikelSubsetStock> GetTeilmengenBestandAsync(CancellationToken cancellationToken, int artikelId, int lagerPlatzId, string teilmengenNummer);
        Task<List<AuftragSubsetStockValue>> GetTeilmengeFromAuftragAsync(CancellationToken cancellationToken, int auftragPosId);
    }

    /// <summary>
    /// AutoStore port access; every call after the port list is keyed by portId and returns the
    /// resulting AutoStorePortState, so the caller always gets the port's state back after an
    /// action.
    /// </summary>
    public interface IAutoStoreService
    {
        Task<List<AutoStorePort>> GetAllAutoStorePortsAsync(CancellationToken cancellationToken);
        Task<AutoStorePortState> GetPortStateAsync(CancellationToken cancellationToken, int portId);
        /// <summary>
        /// RequestBin, CloseBin and ClosePort each take an options object plus a Guid; CloseBin and
        /// ClosePort share the AutoStoreCloseBinOptions type.
        /// </summary>
        Task<AutoStorePortState> RequestBinAsync(CancellationToken cancellationToken, int portId, AutoStoreRequestBinOptions options, Guid identifier);
        Task<AutoStorePortState> CloseBinAsync(CancellationToken cancellationToken, int portId, AutoStoreCloseBinOptions options, Guid identifier);
        Task<AutoStorePortState> ClosePortAsync(CancellationToken cancellationToken, int portId, AutoStoreCloseBinOptions options, Guid identifier);
        /// <summary>
        /// Takes an AutoStoreWarenBuchung instead of close options, so the goods booking for the
        /// current bin travels with the request for the next one.
        /// </summary>
        Task<AutoStorePortState> CloseCurrentAndGetNextBinAsync(CancellationToken cancellationToken, int portId, AutoStoreWarenBuchung options, Guid identifier);
    }

    /// <summary>
    /// Open-order queries default to start 0 and length 10.
    /// </summary>
    public interface IBestellungService
    {
        /// <summary>
        /// Because artikelNummern is a params array after the optional start and length, passing
        /// article numbers requires giving start and length positionally, e.g.
        /// FindOffeneBestellungenAsync(token, 0, 10, "A1", "A2"); calling with the token alone
        /// sends an empty array.
        /// </summary>
        Task<List<LieferantenBestellung>> FindOffeneBestellungenAsync(CancellationToken cancellationToken, int start = 0, int length = 10, params string[] artikelNummern);
        Task<List<LieferantenBestellung>> FindOffeneBestellungenByLieferAvisPaketAsync(CancellationToken cancellationToken, string query, int start = 0, int length = 10);
        Task<List<LieferantenBestellung>> FindOffeneBestellungenByBestellNrAsync(CancellationToken cancellationToken, string bestellNr, int start = 0, int length = 10);
        Task CompleteBestellungAsync(CancellationToken cancellationToken, int bestellungKey, Guid identifier);
        /// <summary>
        /// Returns all open orders for a supplier in one call, with no paging parameters.
        /// </summary>
        Task<List<LieferantenBestellung>> FindOffeneBestellungenByLieferantAsync(CancellationToken cancellationToken, int lieferantKey);
    }

    /// <summary>
    /// Box place lookups; none of these methods take a Guid.
    /// </summary>
    public interface IBoxPlatzService
    {
        Task<List<BoxPlatzAllInfo>> GetBoxenInfoForLagerPlatzAsync(CancellationToken cancellationToken, int platzId);
        Task<BoxPlatzAllInfo> FindBoxByIdAsync(CancellationToken cancellationToken, int boxId);
        /// <summary>
        /// A box is found by name within one box place, so the same name may be looked up under
        /// different boxenPlatzId values.
        /// </summary>
        Task<BoxPlatz> FindBoxByNameAsync(CancellationToken cancellationToken, string name, int boxenPlatzId);
        Task<List<BoxPlatzArtikel>> FindBoxByArtikelAsync(CancellationToken cancellationToken, int artikelId);
        /// <summary>
        /// The two box ids are given as first and second, and the outcome comes back as a
        /// BoxenTauschenResult rather than through the returned task alone.
        /// </summary>
        Task<BoxenTauschenResult> BoxenTauschenAsync(CancellationToken cancellationToken, int firstBoxId, int secondBoxId);
    }

    /// <summary>
    /// Dashboard figures: count methods take interval and steps, and the matching list methods add
    /// start and length, which here have no defaults.
    /// </summary>
    public interface IDashboardService
    {
        Task<List<CategoryData<PicklistenStatus>>> GetPicklistenAnzahlAsync(CancellationToken cancellationToken);
        Task<DatetimeDataList> GetPaketeAnzahlAsync(CancellationToken cancellationToken, int interval, TimeInterval steps);
        Task<List<DatetimeDataPreview>> GetPaketeListAsync(CancellationToken cancellationToken, int interval, TimeInterval steps, int start, int length);
        Task<List<CategoryData<BoxPlatzStatus>>> GetVersandboxenAnzahlAsync(CancellationToken cancellationToken);
        Task<List<CategoryData<KommissionierwagenStatus>>> GetPickwagenAnzahlAsync(CancellationToken cancellationToken);
        /// <summary>
        /// The only dated count that takes no interval or steps, unlike the Paket and Auftrag
        /// counts.
        /// </summary>
        Task<DatetimeDataList> GetInventurAnzahlAsync(CancellationToken cancellationToken);
        Task<DatetimeDataList> GetAuftragAnzahlAsync(CancellationToken cancellationToken, int interval, TimeInterval steps);
        Task<List<DatetimeDataPreview>> GetAuftragListAsync(CancellationToken cancellationToken, int interval, TimeInterval steps, int start, int length);
    }

    /// <summary>
    /// Both diagnostics calls submit data with a Guid and return a DiagnosticsResult.
    /// </summary>
    public interface IDiagnosticsService
    {
        Task<DiagnosticsResult> SendFeedbackAsync(CancellationToken cancellationToken, Feedback feedback, Guid identifier);

        Task<DiagnosticsResult> SendBugReportAsync(CancellationToken cancellationToken, BugReport report, Guid identifier);
    }

    public interface IDruckService
    {
        /// <summary>
        /// Takes the template set type, the id of the object to print and the template set id, and
        /// returns a VorlagensetEinstellung; no Guid is passed.
        /// </summary>
        Task<VorlagensetEinstellung> DruckenAsync(CancellationToken cancellationToken, VorlagensetTyp vorlagensettyp, int objectId, int vorlagenSetId);
    }



    /// <summary>
    /// Every image method takes maxWidth and maxHeight.
    /// </summary>
    public interface IImageService
    {
        Task<List<Image>> GetAllImagesByArtikelAsync(CancellationToken cancellationToken, int artikelId, int maxWidth, int maxHeight);
        Task<Image> GetVorschauImageByArtikelAsync(CancellationToken cancellationToken, int artikelId, ImageSize size, int maxWidth, int maxHeight);
        Task<Image> GetHerstellerImageByArtikelAsync(CancellationToken cancellationToken, int artikelId, int maxWidth, int maxHeight);
        /// <summary>
        /// The only image method that submits data, so it alone takes a Guid; it returns the stored
        /// Image.
        /// </summary>
        Task<Image> AddImageToArtikelAsync(CancellationToken cancellationToken, int artikelId, FileImage image, int maxWidth, int maxHeight, Guid identifier);
    }

    public interface IInfoService
    {
        /// <summary>
        /// Several search types can be requested in one call through the types array, with match
        /// controlling how query is compared; paging defaults to 0 and 5.
        /// </summary>
        Task<InfoSearchResult> SearchAsync(CancellationToken cancellationToken, InfoSearchType[] types, string query, InfoSearchMatch match, int start = 0, int length = 5);
    }

    /// <summary>
    /// Stock count handling; the Inventur types are written with their Model namespace prefix.
    /// </summary>
    public interface IInventurService
    {
        Task<List<Model.Inventur.Inventur>> GetInventurenAsync(CancellationToken cancellationToken);
        Task<Model.Inventur.Inventur> GetInventurByIdAsync(CancellationToken cancellationToken, int inventurId);
        Task<InventurDaten> StartInventurAsync(CancellationToken cancellationToken, int inventurId);
        Task<LagerPlatzInventurDaten> SelectLagerPlatzAsync(CancellationToken cancellationToken, int inventurId, string name);
        /// <summary>
        /// The done flag is sent together with the booking for one place, alongside the Guid.
        /// </summary>
        Task<SaveArtikelInventurDaten> SaveArtikelForInventurAndLagerPlatzAsync(CancellationToken cancellationToken, int inventurId, int platzId, bool done, InventurBuchung inventurBuchung, Guid identifier);
        Task<Model.Inventur.Inventur> SetInventurGezaehltAsync(CancellationToken cancellationToken, int inventurId, Guid identifier);
        Task BucheInventurAsync(CancellationToken cancellationToken, int inventurId, Guid identifier);
        /// <summary>
        /// One variant creates a count for a number of places, the other,
        /// CreateSingleInventurAsync, for one place given by its key.
        /// </summary>
        Task<Model.Inventur.Inventur> CreateInventurAsync(CancellationToken cancellationToken, int anzahlPlatz, Guid identifier);
        Task<Model.Inventur.Inventur> CreateSingleInventurAsync(CancellationToken cancellationToken, int lagerplatzKey, Guid identifier);
        /// <summary>
        /// Aborting passes an AutoStoreWarenBuchung, as does SetInventurForPlatzAsync below.
        /// </summary>
        Task<Model.Inventur.Inventur> AbortInventurAsync(CancellationToken cancellationToken, int inventurId, AutoStoreWarenBuchung autoStoreWarenBuchung, Guid identifier);
        Task<LagerPlatzInventurDaten> AddLagerPlatzAsync(CancellationToken cancellationToken, int inventurId, string lagerPlatzName, Guid identifier);
        Task SetInventurForPlatzAsync(CancellationToken cancellationToken, int lagerplatzKey, AutoStoreWarenBuchung autoStoreWarenBuchung, Guid identifier);
    }

    /// <summary>
    /// Storage place lookups; most lists page with start 0 and length 10.
    /// </summary>
    public interface ILagerPlatzService
    {
        Task<WarenLagerPlatzAllInfo> GetLagerPlatzByIdAsync(CancellationToken cancellationToken, int lagerplatzId);
        /// <summary>
        /// checkActive defaults to true, so a caller must pass false explicitly to change that
        /// check.
        /// </summary>
        Task<Model.WarenLagerPlatz.WarenLagerPlatz> FindLagerPlatzAsync(CancellationToken cancellationToken, string name, bool checkActive = true);
        Task<Model.WarenLagerPlatz.WarenLagerPlatz> FindLagerPlatzMitBestandAsync(CancellationToken cancellationToken, string name);
        /// <summary>
        /// attendSort defaults to false, alongside the start 0 and length 10 defaults.
        /// </summary>
        Task<List<EmptyWarenLagerPlatzVorschlag>> GetAllEmptyWarenLagerPlatzAsync(CancellationToken cancellationToken, int artikelId, int start = 0, int length = 10, bool attendSort = false);
        Task<List<AssignedWarenLagerPlatzVorschlag>> GetAllAssignedWarenLagerPlatzAsync(CancellationToken cancellationToken, int artikelId, int start = 0, int length = 10);
        Task<Kommissionierwagen> GetKommissionierwagenByNameAsync(CancellationToken cancellationToken, string name);
        Task<List<Kommissionierwagen>> GetAllKommissionierwagenAsync(CancellationToken cancellationToken);
        Task<List<WarenLagerPlatzInventur>> GetAllWarenLagerPlatzByInventurAsync(CancellationToken cancellationToken, int inventurId, int start = 0, int length = 10);
        Task<List<GroupedWarenLagerPlatzArtikelWithMhdCharge>> GetAllWarenLagerPlatzByArtikelAsync(CancellationToken cancellationToken, int artikelId, int start = 0, int length = 10);
        Task<List<WarenLagerPlatzWithMenge>> GetAllUmlagerungsPlatzAsync(CancellationToken cancellationToken);
        Task<WarenLagerPlatzWithMenge> GetUmlagerungsPlatzAsync(CancellationToken cancellationToken, string name);
        Task<List<WarenLagerPlatzWithMenge>> GetAllWarenEingangsPlatzAsync(CancellationToken cancellationToken);
        Task<WarenLagerPlatzWithMenge> GetWarenEingangsPlatzAsync(CancellationToken cancellationToken, string name);
        /// <summary>
        /// The place list for picking is keyed by a pick list position id; start and length have no
        /// defaults.
        /// </summary>
        Task<List<LagerPlatzForKommissionierung>> WarenLagerPlatzForKommissionierungAsync(CancellationToken cancellationToken, int picklistenPosId, int start, int length);
        Task<List<LagerPlatzForKommissionierung>> WarenLagerPlatzForKommissionierungByNameAsync(CancellationToken cancellationToken, int picklistenPosId, string name, int start, int length);
        /// <summary>
        /// Places are matched on one article together with a given MHD date and Charge string.
        /// </summary>
        Task<List<WarenLagerPlatzWithMenge>> GetWarenLagerPlatzWithSameMhdChargeAsync(CancellationToken cancellationToken, int artikelId, DateTime mhd, string charge, int start, int length);
    }

    /// <summary>
    /// Delivery notice searches; query is required while start and length default to 0 and 5.
    /// </summary>
    public interface ILieferAvisService
    {
        Task<List<LieferAvisPaket>> FindLieferAvisPaketeAsync(CancellationToken cancellationToken, string query, int start = 0, int length = 5);
        Task<List<LieferAvisPaket>> FindLieferAvisPaketeFromBestellungAsync(CancellationToken cancellationToken, int bestellungId, string query, int start = 0, int length = 5);
        Task<List<LieferAvisPaket>> FindLieferAvisPaketeFromLieferantAsync(CancellationToken cancellationToken, int lieferantId, string query, int start = 0, int length = 5);

    }

    /// <summary>
    /// Supplier queries page with start 0 and length 10.
    /// </summary>
    public interface ILieferantService
    {
        /// <summary>
        /// Same params layout as FindOffeneBestellungenAsync: to pass article numbers, give start
        /// and length first.
        /// </summary>
        Task<List<Lieferant>> FindLieferantMitOffenerBestellungAsync(CancellationToken cancellationToken, int start = 0, int length = 10, params string[] artikelNummern);
        Task<List<Lieferant>> FindLieferantMitOffenerBestellungByLieferAvisPaketAsync(CancellationToken cancellationToken, string query, int start = 0, int length = 10);
        Task<List<Lieferant>> FindLieferantMitOffenerBestellungByBestellNrAsync(CancellationToken cancellationToken, string bestellNr, int start = 0, int length = 10);
        Task<List<Lieferant>> GetLieferantenAsync(CancellationToken cancellationToken, int start = 0, int length = 10);
    }

    /// <summary>
    /// Replenishment for production: the typ and key pair names the source, and boxId narrows it
    /// for positions and bookings.
    /// </summary>
    public interface INachschubProduktionService
    {
        Task<List<NachschubSearchResult>> GetPicklistenNachschubProduktionAsync(CancellationToken cancellationToken);
        Task<NachschubSearchResult> GetPicklisteAsync(CancellationToken cancellationToken, string searchKeyWord);
        Task<List<BereichForNachschubProduktion>> GetPicklistenBereicheAsync(CancellationToken cancellationToken, NachschubSearchResultType typ, int key);
        Task<List<BoxForNachschubProduktion>> GetBoxenForNachschubProduktionAsync(CancellationToken cancellationToken, int warenLagerPlatzId);
        Task<List<NachschubProduktionArtikel>> GetNachschubProduktionPositionenAsync(CancellationToken cancellationToken, NachschubSearchResultType typ, int key, int boxId);
        /// <summary>
        /// The only submitting method here takes a target place name, the article info and a Guid,
        /// and returns the updated position list.
        /// </summary>
        Task<List<NachschubProduktionArtikel>> NachschubProduktionAsync(CancellationToken cancellationToken, NachschubSearchResultType typ, int key, int boxId, string zielWarenLagerPlatz, NachschubProduktionArtikelInfo artikelInfo, Guid identifier);
    }

    public interface INachschubService
    {
        /// <summary>
        /// Returns one Nachschubliste for the requested list type.
        /// </summary>
        Task<Nachschubliste> GetNachschublisteMengeAsync(CancellationToken cancellationToken, NachschublisteType type);
    }
}
