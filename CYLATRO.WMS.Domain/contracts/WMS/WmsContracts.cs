/*
 * Declares the contracts for pick lists, storage locations, inventory, automatic-storage
 * configuration, article weights, the WMS error log and a WMS facade, along with the entity shapes
 * they exchange. Repositories work with raw int keys and an explicit warehouse key, and some can
 * be moved to another database connection through ChangeDatabaseConnection. IPicklistService takes
 * typed keys and an optional connection on each call. IWmsApplicationService instead holds a
 * warehouse key and a bin preparation limit as state, set through Initialize, SetWarenlager and
 * SetBinPreperationLimit, so its methods take no warehouse argument.
 */
using CYLATRO.Data.Contracts.Keys;
using CYLATRO.Data.Contracts.TransferObjects.WMS;
using CYLATRO.Database;
using CYLATRO.Shared.Patterns.Maybe;
using CYLATRO.WMS.Domain.Contracts.Domain;
using CYLATRO.WMS.Domain.Contracts.Domain.Entities;
using CYLATRO.WMS.Domain.Contracts.Inventory.Operation.DataContainer;
using CYLATRO.WMS.Domain.Contracts.Pickliste;
using CYLATRO.WMS.Domain.Contracts.WMS;
using CYLATRO.WMS.Domain.Types.ErrorLog;
using CYLATRO.WMS.Domain.Types.Warenlagerplatz;

namespace CYLATRO.WMS.Domain.Contracts.Arbeitsplatz
{
    /// <summary>
    /// Mutable counterpart of IWarenlagerplatzEntity: both key and name have setters here, while
    /// the entity interface exposes only getters.
    /// </summary>
    public interface IWarenlagerPlatz
    {
        int kWarenLagerPlatz { get; set; }

        string Name { get; set; }
    }
}

namespace CYLATRO.WMS.Domain.Contracts.Pickliste
{
    /// <summary>
    /// Read-only pick list header. IPicklisteExtendedEntity extends it, so any code that takes this
    /// type also accepts the extended rows from GetPicklistenAsync.
    /// </summary>
    public interface IPicklisteEntity
    {
        int kPickliste { get; }

        string cPicklisteNr { get; }

        int kWarenLager { get; }
    }

    public interface IPicklisteExtendedEntity : IPicklisteEntity
    {
        int AnzahlPositionen { get; }
    }

    public interface IPicklisteVorlageExtendedEntity
    {
        int kPicklisteVorlage { get; }

        string cName { get; }
    }

    /// <summary>
    /// kPickliste refers to the header key of the same name, and kWarenLagerPlatz to the location
    /// key used by IWarenlagerplatzEntity. fAnzahl is decimal, so quantities need not be whole
    /// numbers.
    /// </summary>
    public interface IPicklistePosExtendetEntity
    {
        int kPicklistePos { get; }

        int kPickliste { get; }

        int kArtikel { get; }

        int kWarenLagerPlatz { get; }

        decimal fAnzahl { get; }
    }

    /// <summary>
    /// Only the key and number of a created pick list come back; callers that need its positions
    /// fetch them with GetAllPickposAsync using kPickliste.
    /// </summary>
    public interface IPicklistenCreationResult
    {
        int kPickliste { get; }

        string cPicklisteNr { get; }
    }

    /// <summary>Progress while the automatic pick lists are created.</summary>
    public interface IPicklisteCreationProgress
    {
        /// <summary>
        /// Passed to the callback of CreateAllAutoPicklistenAsync. Created against Total gives the
        /// share done; for example, 3 of 12 is a quarter.
        /// </summary>
        int Created { get; }

        int Total { get; }
    }

    /// <summary>
    /// Returned by NeuReservierenAsync and by the facade's PickposNeuReservierenAsync; IsSuccess
    /// carries the outcome and Message the accompanying text.
    /// </summary>
    public interface IChangePicklisteResult
    {
        bool IsSuccess { get; }

        string Message { get; }
    }

    /// <summary>A pick position to be served by the automatic storage.</summary>
    public interface IAutostoreTaskEntity
    {
        /// <summary>
        /// Ties a position key to the location it is served from and to the quantity, using the
        /// same field names and types as IPicklistePosExtendetEntity.
        /// </summary>
        int kPicklistePos { get; }

        int kWarenLagerPlatz { get; }

        decimal fAnzahl { get; }
    }

    /// <summary>
    /// The interface is IDisposable, so its owner disposes it. ChangeDatabaseConnection lets one
    /// instance switch to another connection instead of a new repository being created.
    /// </summary>
    public interface IPicklisteRepository : IDisposable
    {
        /// <summary>
        /// Write-only: there is no getter, so the value set here cannot be read back through this
        /// interface; the facade exposes its own readable BinPreperationLimit.
        /// </summary>
        int BinPreperationLimit { set; }

        void ChangeDatabaseConnection(IDatabaseConnection databaseConnection);

        /// <summary>
        /// auftragKeys defaults to null and kPickwagenLagerPlatz to 0, so callers may leave out
        /// either one.
        /// </summary>
        Task<IPicklistenCreationResult> CreatePicklisteAsync(int kPicklisteVorlage, int kWarenLager, int[]? auftragKeys = null, int kPickwagenLagerPlatz = 0, CancellationToken cancellationToken = default);

        /// <summary>
        /// The callback receives progress snapshots and is itself asynchronous, returning
        /// Task&lt;int&gt;. Unlike single creation, the cancellation token here has no default and
        /// must be passed.
        /// </summary>
        Task<IList<IPicklistenCreationResult>> CreateAllAutoPicklistenAsync(int kWarenLager, Func<IPicklisteCreationProgress, Task<int>> callbackFunc, CancellationToken cancellationToken);

        Task<IList<IAutostoreTaskEntity>> GetAutomatiklagerPickposAsync(IList<int> picklistenKeys, int kWarenLager, CancellationToken cancellationToken);

        /// <summary>
        /// The only method here that takes typed keys. The facade's PickposNeuReservierenAsync
        /// accepts the same values as plain ints and makes warenLagerPlatzCsv optional.
        /// </summary>
        Task<IChangePicklisteResult> NeuReservierenAsync(PicklisteKey picklisteKey, WarenLagerPlatzKey warenLagerPlatzKey, ArtikelKey artikelKey, BenutzerKey benutzerKey, VerkaufAuftragKey auftragKey, string[] warenLagerPlatzCsv);

        Task<IPicklisteEntity> GetPicklisteAsync(int kPickliste, CancellationToken cancellationToken);

        Task<IList<IPicklisteExtendedEntity>> GetPicklistenAsync(int kWarenLager, CancellationToken cancellationToken);

        Task<IList<IPicklisteVorlageExtendedEntity>> GetPicklistenVorlagenAsync(int kWarenLager, CancellationToken cancellationToken);

        Task<IList<IPicklistePosExtendetEntity>> GetAllPickposAsync(int kPickliste, CancellationToken cancellationToken);

        /// <summary>
        /// Looks up one position by typed key, while GetAllPickposAsync takes a plain kPickliste
        /// int.
        /// </summary>
        Task<IPicklistePosExtendetEntity> GetPickposAsync(PicklistePosKey picklistePosKey, CancellationToken cancellationToken);
    }
}

namespace CYLATRO.WMS.Domain.Contracts.Domain
{
    /// <summary>Builds the sources pick positions are served from.</summary>
    public interface IPickPositionSourceBuilder
    {
        /// <summary>
        /// Input and output share the element type, so a builder can return the positions filtered,
        /// reordered or replaced without a new shape; IPicklistService.BuildPickService hands one
        /// out.
        /// </summary>
        IReadOnlyList<IPicklistePosExtendetEntity> Build(IReadOnlyList<IPicklistePosExtendetEntity> positions);
    }
}

namespace CYLATRO.WMS.Domain.Contracts.Domain.Entities
{
    public interface IWarenlagerplatzEntity
    {
        int kWarenLagerPlatz { get; }

        string Name { get; }
    }

    public interface IInventurWarenlagerplatzEntity : IWarenlagerplatzEntity
    {
        int kInventur { get; }
    }

    /// <summary>
    /// Adds Capacity and Occupied as decimals to a location. It is returned by
    /// LoadWarenlagerPlatzCapacityAsync, which looks the location up by name within one warehouse.
    /// </summary>
    public interface IWarenlagerplatzWithCapacityEntity : IWarenlagerplatzEntity
    {
        decimal Capacity { get; }

        decimal Occupied { get; }
    }

    public interface IAutomatikLagerConfigEntity
    {
        int kWarenLager { get; }

        string Name { get; }
    }

    public interface IWarenlagerEntity
    {
        int kWarenLager { get; }

        string cName { get; }
    }
}

namespace CYLATRO.WMS.Domain.Contracts.Inventory
{
    /// <summary>
    /// Needs both an inventory key and a warehouse key, whereas
    /// IWmsInventoryService.LoadInventoryAutostoreBinsAsync takes only the inventory key next to
    /// its SetWarenlager state.
    /// </summary>
    public interface IInventoryRepository
    {
        Task<IReadOnlyCollection<IInventoryAutostoreBinEntity>> LoadInventoryAutostoreBinsAsync(int inventoryKey, int warehouseKey, CancellationToken cancellationToken);
    }
}

namespace CYLATRO.WMS.Domain.Contracts.Inventory.Operation.DataContainer
{
    /// <summary>An automatic-storage bin that belongs to an inventory count.</summary>
    public interface IInventoryAutostoreBinEntity
    {
        int kWarenLagerPlatz { get; }

        string Name { get; }
    }
}

namespace CYLATRO.WMS.Domain.Contracts.Warenlagerplatz
{
    public interface IWarenlagerPlatzRepository : IDisposable
    {
        void ChangeDatabaseConnection(IDatabaseConnection databaseConnection);

        /// <summary>
        /// Takes a concrete List of entities and returns no count, unlike the facade's
        /// ImportWarenlagerPlaetzeAsync, which takes an IList plus a WarenlagerPlatzTyp and returns
        /// an int.
        /// </summary>
        Task CreateWarenlagerPlaetzeAsync(List<IWarenlagerplatzEntity> warenlagerplatzEntities);

        Task<IReadOnlyList<IWarenlagerEntity>> GetWarenlagerAsync(WarehouseKind warehouseKind, CancellationToken cancellationToken);

        /// <summary>
        /// Each returned row carries kInventur, so locations from several inventories loaded in one
        /// call can be told apart.
        /// </summary>
        Task<IReadOnlyList<IInventurWarenlagerplatzEntity>> LoadAllLagerPlaetzeByInventurenAsync(IList<int> inventurenKeys, int kWarenLager);

        Task<IReadOnlyCollection<IWarenlagerplatzEntity>> LoadAllLagerPlaetzeByTypeAsync(WarenlagerPlatzTyp platzTyp, int kWarenLager);

        Task<IWarenlagerplatzWithCapacityEntity> LoadWarenlagerPlatzCapacityAsync(string warenlagerPlatzName, int kWarenLager);

        /// <summary>
        /// The only method on this repository with typed keys. Its May&lt;bool&gt; flag lets
        /// callers leave the flag unset, and the method returns a bool.
        /// </summary>
        Task<bool> UpdateWarehouseLocationTypAsync(WarenlagerKey warehouseId, WarenLagerPlatzKey locationId, WarenlagerPlatzTyp platzTyp, May<bool> flag, CancellationToken cancellationToken);
    }
}

namespace CYLATRO.WMS.Domain.Contracts.WMS
{
    /// <summary>
    /// kArtikel is read-only and identifies the row. Weight, Length, Width and Height have setters,
    /// so FillArtikelWithWeightAndDimensionsAsync, which returns a bare Task, can write into the
    /// caller's objects.
    /// </summary>
    public interface IWmsArtikelWeightAndDimensions
    {
        int kArtikel { get; }

        decimal Weight { get; set; }

        decimal Length { get; set; }

        decimal Width { get; set; }

        decimal Height { get; set; }
    }

    public interface IArtikelRepository : IDisposable
    {
        /// <summary>Fills in weight and dimensions of the given articles.</summary>
        Task FillArtikelWithWeightAndDimensionsAsync(IList<IWmsArtikelWeightAndDimensions> artikelList);
    }

    public interface IAutomatikLagerConfigRepository
    {
        Task<IReadOnlyCollection<IAutomatikLagerConfigEntity>> LoadAllConfigsAsync();
    }
}

namespace CYLATRO.WMS.Domain.Contracts.ErrorLog.Services
{
    /// <summary>The WMS error log of one warehouse.</summary>
    public interface IWmsErrorLogService
    {
        /// <summary>
        /// InitAsync takes a warehouse key, yet WriteErrorLog is synchronous and takes its own
        /// warehouseKey argument, so each log entry names its warehouse explicitly.
        /// </summary>
        Task InitAsync(int warehouseKey);

        void WriteErrorLog(string source, WmsErrorLogProzesse prozess, string method, WmsErrorLogTyp typ, int level, string message, string details, string stackTrace, int warehouseKey);

        /// <summary>
        /// Activation and removal are keyed by the same triple of warehouse, machine name and
        /// process.
        /// </summary>
        Task ActivateDefaultErrorLogControllerAsync(int warehouseKey, string machineName, WmsErrorLogProzesse prozess);

        Task RemoveDefaultErrorLogControllerAsync(int warehouseKey, string machineName, WmsErrorLogProzesse prozess);
    }
}

namespace CYLATRO.WMS.Domain.Contracts.WMS.ApplicationService
{
    /// <summary>
    /// The type-change methods take only a location key; the only warehouse input on this interface
    /// is SetWarehouseId, and IsInitialized lets callers check state before calling them.
    /// </summary>
    public interface IWmsWarehouseLocationService : IDisposable
    {
        bool IsInitialized { get; }

        void SetWarehouseId(WarenlagerKey warehouseId);

        Task<bool> ChangeWarehouseLocationTypeToTransferAsync(WarenLagerPlatzKey locationId, CancellationToken cancellationToken = default);

        Task<bool> ChangeWarehouseLocationTypeToAutomaticAsync(WarenLagerPlatzKey locationId, CancellationToken cancellationToken = default);
    }

    /// <summary>
    /// Holds a warehouse key through SetWarenlager and WarenlagerKey; the booking and loading
    /// methods take no warehouse argument.
    /// </summary>
    public interface IWmsInventoryService
    {
        int WarenlagerKey { get; }

        void SetWarenlager(int warenlagerKey);

        Task<bool> BookNullInventoryForBinsAsync(WarenLagerPlatzKey[] platzKeys, string comment);

        Task<IReadOnlyCollection<IInventoryAutostoreBinEntity>> LoadInventoryAutostoreBinsAsync(int inventoryKey, CancellationToken cancellationToken = default);
    }

    /// <summary>
    /// Every method takes typed keys and an optional IDatabaseConnection that defaults to null, in
    /// contrast to the int-based IPicklisteRepository.
    /// </summary>
    public interface IPicklistService : IDisposable
    {
        Task<IPicklisteEntity> GetPicklistAsync(PicklisteKey picklistKey, IDatabaseConnection databaseConnection = null, CancellationToken cancellationToken = default);

        Task<IList<IPicklisteExtendedEntity>> GetPicklistsAsync(WarenlagerKey warehouseKey, IDatabaseConnection databaseConnection = null, CancellationToken cancellationToken = default);

        Task<IList<IPicklisteVorlageExtendedEntity>> GetPicklistTemplatesAsync(WarenlagerKey warehouseKey, IDatabaseConnection databaseConnection = null, CancellationToken cancellationToken = default);

        Task<IList<IPicklistePosExtendetEntity>> GetAllPickPositionsAsync(PicklisteKey picklistKey, IDatabaseConnection databaseConnection = null, CancellationToken cancellationToken = default);

        Task<IPicklistePosExtendetEntity> GetPickPositionAsync(PicklistePosKey picklistePosKey, IDatabaseConnection databaseConnection = null, CancellationToken cancellationToken = default);

        Task<IPicklistenCreationResult> CreatePicklistAsync(WarenlagerKey warehouseKey, PicklisteVorlageKey picklistTemplateKey, VerkaufAuftragKey[] salesOrderKeys = null, IDatabaseConnection databaseConnection = null, CancellationToken cancellationToken = default);

        Task<IPicklistenCreationResult> CreatePicklistForPickwagenAsync(WarenlagerKey warehouseKey, PicklisteVorlageKey picklistTemplateKey, WarenLagerPlatzKey trolleyKey, IDatabaseConnection databaseConnection = null, CancellationToken cancellationToken = default);

        IPickPositionSourceBuilder BuildPickService();
    }

    /// <summary>The WMS facade of one warehouse and database session.</summary>
    public interface IWmsApplicationService : IDisposable
    {
        int WarenlagerKey { get; }

        int BinPreperationLimit { get; }

        IWmsWarehouseLocationService InternalWarehouseLocationService { get; }

        void Initialize();

        void Initialize(IDatabaseConnection databaseConnection, int warehouseKey = 0);

        void SetWarenlager(int warenlagerKey);

        void SetBinPreperationLimit(int limit);

        Task<IPicklistenCreationResult> CreatePicklisteAsync(int picklistenVorlageKey);

        Task<IPicklistenCreationResult> CreatePicklisteAsync(int picklistenVorlageKey, int[] auftragKeyList);

        Task<IList<IPicklistenCreationResult>> CreateAllAutoPicklistenAsync(Func<IPicklisteCreationProgress, Task<int>> callbackFunc, CancellationToken cancellationToken = default);

        Task<IList<IAutostoreTaskEntity>> GetAutomatiklagerPickposAsync(IList<int> picklistenKeys, CancellationToken cancellationToken = default);

        Task<IChangePicklisteResult> PickposNeuReservierenAsync(int kPickliste, int kWarenLagerPlatz, int kArtikel, int kBenutzer, int kAuftrag, string[] warenLagerPlatzCsv = null);

        Task<int> ImportWarenlagerPlaetzeAsync(IList<IWarenlagerplatzEntity> warenlagerplatzEntities, WarenlagerPlatzTyp platztyp);

        IReadOnlyCollection<IWarenlagerplatzEntity> GetLagerplaetzOfPortType();

        Task<IReadOnlyCollection<IWarenlagerplatzEntity>> GetLagerplaetzOfPortTypeAsync();

        Task<IReadOnlyList<IInventurWarenlagerplatzEntity>> GetLagerPlaetzeByInventurenAsync(IList<int> inventurenKeys);

        Task<IWarenlagerplatzWithCapacityEntity> GetWarenlagerPlatzWithCapacityAsync(string warenlagerPlatzName);

        IReadOnlyCollection<IAutomatikLagerConfigEntity> GetAllAutomatikLagerConfigs();

        Task FillArtikelWithWeightAndDimensionsAsync(IList<IWmsArtikelWeightAndDimensions> artikelList);

        Task<IReadOnlyList<IWarenlagerEntity>> GetAllWmsWarenlagerAsync(CancellationToken cancellationToken);

        Task<IReadOnlyList<IWarenlagerEntity>> GetAllStandardWarenlagerAsync(CancellationToken cancellationToken);

        Task ActivateErrorLogControllerAsync(WmsErrorLogProzesse wmsErrorLogProzesse, string machineName = "");

        Task DeleteErrorLogControllerAsync(WmsErrorLogProzesse wmsErrorLogProzesse, string machineName = "");

        /// <summary>
        /// These pick list reads mirror IPicklisteRepository, but take no warehouse argument where
        /// the repository needs kWarenLager.
        /// </summary>
        Task<IPicklisteEntity> GetPicklisteAsync(int picklistKey, CancellationToken cancellationToken = default);

        Task<IList<IPicklisteExtendedEntity>> GetPicklistenAsync(CancellationToken cancellationToken = default);

        Task<IList<IPicklisteVorlageExtendedEntity>> GetPicklistTemplatesAsync(CancellationToken cancellationToken = default);

        Task<IList<IPicklistePosExtendetEntity>> GetAllPickposAsync(int picklistKey, CancellationToken cancellationToken = default);
    }
}
