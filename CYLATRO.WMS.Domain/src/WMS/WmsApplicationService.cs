/*
 * Holds one warehouse key and one database connection, and forwards picklist, storage-location,
 * article and error-log requests to repositories, passing the current WarenlagerKey with most of
 * them. Callers first run one of the Initialize overloads, which hands the connection to the
 * picklist and location repositories, and then SetWarenlager, which also passes the key to the
 * warehouse-location service so both work on the same warehouse. The synchronous members get their
 * results by running the async versions through RunSync. Dispose closes the connection only when
 * Initialize() created it, and it disposes the picklist, location and article repositories in
 * every case.
 */
using CYLATRO.Data.Contracts;
using CYLATRO.Data.Contracts.Keys;
using CYLATRO.Data.Contracts.TransferObjects.WMS;
using CYLATRO.Database;
using CYLATRO.Infrastructure.Ioc;
using CYLATRO.Shared;
using CYLATRO.Shared.Extensions;
using CYLATRO.Shared.Threading;
using CYLATRO.WMS.Domain.Contracts.Domain;
using CYLATRO.WMS.Domain.Contracts.Domain.Entities;
using CYLATRO.WMS.Domain.Contracts.Pickliste;
using CYLATRO.WMS.Domain.Contracts.Warenlagerplatz;
using CYLATRO.WMS.Domain.Contracts.WMS;
using CYLATRO.WMS.Domain.Contracts.WMS.ApplicationService;
using CYLATRO.WMS.Domain.Contracts.ErrorLog.Services;
using CYLATRO.WMS.Domain.Types.ErrorLog;
using CYLATRO.WMS.Domain.Types.Warenlagerplatz;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace CYLATRO.WMS.Domain.WMS;

public class WmsApplicationService : IWmsApplicationService
{
    /// <summary>
    /// Connection shared with the picklist and location repositories; it stays null until an
    /// Initialize overload runs.
    /// </summary>
    private IDatabaseConnection _dbSession;
    /// <summary>
    /// True only after Initialize() created the connection itself, and Dispose reads it to decide
    /// whether to close that connection.
    /// </summary>
    private bool _ownsDbSession;
    private readonly IWmsWarehouseLocationService _wmsWarehouseLocationService;
    private readonly IWarenlagerPlatzRepository   _warenlagerPlatzRepository;
    private readonly IPicklisteRepository         _picklisteRepository;
    private readonly IAutomatikLagerConfigRepository _automatikLagerConfigRepository;
    private readonly IArtikelRepository              _artikelRepository;

    /// <summary>
    /// Current warehouse. It is 0 until SetWarenlager receives a nonzero key, and until then that 0
    /// is what every key-based call passes to the repositories.
    /// </summary>
    public int WarenlagerKey { get; private set; }

    /// <summary>
    /// Set to 400 in the constructor and not changed afterwards; SetBinPreperationLimit writes the
    /// picklist repository's own limit and leaves this property as it is.
    /// </summary>
    public int BinPreperationLimit { get; }

    /// <inheritdoc />
    public IWmsWarehouseLocationService InternalWarehouseLocationService => _wmsWarehouseLocationService;

    public WmsApplicationService(
        IWmsWarehouseLocationService wmsWarehouseLocationService,
        IPicklisteRepository         picklisteRepository,
        IWarenlagerPlatzRepository   warenlagerPlatzRepository,
        IAutomatikLagerConfigRepository automatikLagerConfigRepository,
        IArtikelRepository              artikelRepository)
    {
        _wmsWarehouseLocationService     = wmsWarehouseLocationService;
        _picklisteRepository             = picklisteRepository;
        _warenlagerPlatzRepository       = warenlagerPlatzRepository;
        _automatikLagerConfigRepository  = automatikLagerConfigRepository;
        _artikelRepository               = artikelRepository;

        // Standard-Limit für Bin-Preperation.
        BinPreperationLimit = 400;
    }

    #region Dispose

    /// <summary>
    /// Disposes the session only when this service created it; a session supplied through
    /// Initialize(IDatabaseConnection, ...) stays open. It also never disposes the automatic-storage config repository.
    /// </summary>
    public void Dispose()
    {
        if (_ownsDbSession)
        {
            _dbSession?.Dispose();
        }
        // The three repositories are disposed whether or not this service owns the connection.
        _warenlagerPlatzRepository.Dispose();
        _picklisteRepository.Dispose();
        _artikelRepository.Dispose();
    }

    #endregion

    #region Init

    public void Initialize()
    {
        _dbSession = new DatabaseConnection();
        _ownsDbSession = true;

        // Only the picklist and location repositories are switched to the new connection.
        // WarenlagerKey keeps its value, so SetWarenlager is still needed to pick a warehouse.
        _picklisteRepository.ChangeDatabaseConnection(_dbSession);
        _warenlagerPlatzRepository.ChangeDatabaseConnection(_dbSession);
    }

    /// <summary>
    /// Initialisiert den Application-Service mit einer vorbereiteten
    /// Datenbankverbindung.
    /// </summary>
    /// <param name="databaseConnection">Datenbankverbindung vom aufrufenden Service.</param>
    /// <param name="warehouseKey">
    /// Warenlager-Schlüssel des Aufrufers; 0 lässt das aktuelle Warenlager unverändert.
    /// </param>
    public void Initialize(IDatabaseConnection databaseConnection, int warehouseKey = 0)
    {
        // Stores the caller's connection; Dispose leaves it open, because this service did not
        // create it.
        _dbSession = databaseConnection;
        _ownsDbSession = false;
        _picklisteRepository.ChangeDatabaseConnection(databaseConnection);
        _warenlagerPlatzRepository.ChangeDatabaseConnection(databaseConnection);
        // Runs after both repositories have the connection; with the default 0 the current
        // warehouse stays unchanged.
        SetWarenlager(warehouseKey);
    }

    public void SetWarenlager(int warenlagerKey)
    {
        // Returns early for 0 or an unchanged key, so neither the error log nor the location
        // service is touched. For example, calling with 5 while the key is already 5 does nothing.
        if (warenlagerKey == 0 || WarenlagerKey == warenlagerKey)
        {
            return;
        }

        // The error-log service is resolved on each change and initialized for the new warehouse
        // before anything is written to it.
        var errorLogService = this.GetDependencyResolver().GetInstance<IWmsErrorLogService>();
        errorLogService.InitAsync(warenlagerKey).RunSync();
        // No entry is written on the first assignment. Going from 0 to 5 logs nothing, while going
        // from 5 to 7 writes one "Warenlager geändert" entry tagged with 7.
        if (WarenlagerKey != 0)
        {
            errorLogService.WriteErrorLog("WmsApplicationService",
                                          WmsErrorLogProzesse.Unbekannt,
                                          nameof(SetWarenlager),
                                          WmsErrorLogTyp.Keine,
                                          1,
                                          "Warenlager geändert",
                                          "",
                                          "",
                                          warenlagerKey);
        }

        WarenlagerKey = warenlagerKey;

        var warenLagerKey = new WarenlagerKey(WarenlagerKey);

        // Passes the same key to the location service, so its type changes go to the warehouse
        // this service now works on.
        _wmsWarehouseLocationService.SetWarehouseId(warenLagerKey);
    }

    public void SetBinPreperationLimit(int limit)
    {
        _picklisteRepository.BinPreperationLimit = limit;
    }

    #endregion

    #region WmsPicklistService

    /// <inheritdoc />
    public Task<IPicklistenCreationResult> CreatePicklisteAsync(int picklistenVorlageKey)
    {
        // The key is read when the call is made, so a later SetWarenlager does not change a
        // creation that has already started.
        return _picklisteRepository.CreatePicklisteAsync(picklistenVorlageKey, WarenlagerKey);
    }

    /// <inheritdoc />
    public Task<IPicklistenCreationResult> CreatePicklisteAsync(int picklistenVorlageKey, int[] auftragKeyList)
    {
        return _picklisteRepository.CreatePicklisteAsync(picklistenVorlageKey, WarenlagerKey, auftragKeyList);
    }

    /// <inheritdoc />
    public Task<IList<IPicklistenCreationResult>> CreateAllAutoPicklistenAsync(
        System.Func<IPicklisteCreationProgress, Task<int>> callbackFunc,
        CancellationToken                               cancellationToken = default)
    {
        // The callback and token go through unchanged together with the current key.
        return _picklisteRepository.CreateAllAutoPicklistenAsync(WarenlagerKey, callbackFunc, cancellationToken);
    }

    /// <inheritdoc />
    public Task<IList<IAutostoreTaskEntity>> GetAutomatiklagerPickposAsync(
        IList<int>          picklistenKeys,
        CancellationToken cancellationToken = default)
    {
        return _picklisteRepository.GetAutomatiklagerPickposAsync(picklistenKeys, WarenlagerKey, cancellationToken);
    }

    /// <inheritdoc />
    public Task<IChangePicklisteResult> PickposNeuReservierenAsync(
        int     kPickliste,
        int     kWarenLagerPlatz,
        int     kArtikel,
        int     kBenutzer,
        int     kAuftrag,
        string[] warenLagerPlatzCsv = null)
    {
        // Wraps each raw int in its typed key; the optional location array is passed as given,
        // including null.
        return _picklisteRepository.NeuReservierenAsync(
            new PicklisteKey(kPickliste),
            new WarenLagerPlatzKey(kWarenLagerPlatz),
            new ArtikelKey(kArtikel),
            new BenutzerKey(kBenutzer),
            new VerkaufAuftragKey(kAuftrag),
            warenLagerPlatzCsv);
    }

    /// <inheritdoc />
    public async Task<int> ImportWarenlagerPlaetzeAsync(
        IList<IWarenlagerplatzEntity>    warenlagerplatzEntities,
        WarenlagerPlatzTyp platztyp)
    {
        // Loads only locations of the given type in the current warehouse, so a name that exists
        // under another type or in another warehouse counts as new.
        var existingWarenlagerplatzEntities = await _warenlagerPlatzRepository
                                                  .LoadAllLagerPlaetzeByTypeAsync(platztyp, WarenlagerKey)
                                                  .ConfigureAwait(false);

        // Auf Lagerplätze reduzieren, die es am angegebenen Lager noch nicht gibt
        var newWarenlagerplatzEntities = warenlagerplatzEntities.Where(entity => existingWarenlagerplatzEntities
                                                                                .All(exist => entity.Name != exist.Name))
                                                                .ToList();

        // Names are compared only with existing locations, using case-sensitive string inequality,
        // so two input entries with the same new name are both created. For example, with A and B
        // existing and B and C as input, only C is created and 1 is returned.
        await _warenlagerPlatzRepository.CreateWarenlagerPlaetzeAsync(newWarenlagerplatzEntities)
                                        .ConfigureAwait(false);

        // The count is the number of entities handed to the create call, not a number reported
        // back by the repository.
        return newWarenlagerplatzEntities.Count;
    }

    /// <inheritdoc />
    public IReadOnlyCollection<IWarenlagerplatzEntity> GetLagerplaetzOfPortType()
    {
        // Waits for the async load and returns its result to the synchronous caller.
        return GetLagerplaetzOfPortTypeAsync().RunSync();
    }

    /// <inheritdoc />
    public Task<IReadOnlyCollection<IWarenlagerplatzEntity>> GetLagerplaetzOfPortTypeAsync()
    {
        return _warenlagerPlatzRepository.LoadAllLagerPlaetzeByTypeAsync(WarenlagerPlatzTyp.Port, WarenlagerKey);
    }

    /// <inheritdoc />
    public Task<IReadOnlyList<IInventurWarenlagerplatzEntity>> GetLagerPlaetzeByInventurenAsync(
        IList<int> inventurenKeys)
    {
        return _warenlagerPlatzRepository.LoadAllLagerPlaetzeByInventurenAsync(inventurenKeys, WarenlagerKey);
    }

    /// <inheritdoc />
    public Task<IWarenlagerplatzWithCapacityEntity> GetWarenlagerPlatzWithCapacityAsync(string warenlagerPlatzName)
    {
        return _warenlagerPlatzRepository.LoadWarenlagerPlatzCapacityAsync(warenlagerPlatzName, WarenlagerKey);
    }

    /// <inheritdoc />
    public IReadOnlyCollection<IAutomatikLagerConfigEntity> GetAllAutomatikLagerConfigs()
    {
        // Waits for the load and wraps the result with ToReadOnly. Unlike most calls here, it does
        // not depend on WarenlagerKey.
        return GetAllAutomatikLagerConfigsAsync()
               .RunSync()
               .ToReadOnly();
    }

    private Task<IReadOnlyCollection<IAutomatikLagerConfigEntity>> GetAllAutomatikLagerConfigsAsync()
    {
        return _automatikLagerConfigRepository.LoadAllConfigsAsync();
    }

    /// <inheritdoc />
    public Task FillArtikelWithWeightAndDimensionsAsync(IList<IWmsArtikelWeightAndDimensions> artikelList)
    {
        return _artikelRepository.FillArtikelWithWeightAndDimensionsAsync(artikelList);
    }

    /// <inheritdoc />
    public Task<IReadOnlyList<IWarenlagerEntity>> GetAllWmsWarenlagerAsync(CancellationToken cancellationToken)
    {
        // Selects warehouses only by their kind, so WarenlagerKey plays no part here or in the
        // standard-warehouse variant.
        return _warenlagerPlatzRepository.GetWarenlagerAsync(WarehouseKind.Wms, cancellationToken);
    }

    /// <inheritdoc />
    public Task<IReadOnlyList<IWarenlagerEntity>> GetAllStandardWarenlagerAsync(CancellationToken cancellationToken)
    {
        return _warenlagerPlatzRepository.GetWarenlagerAsync(WarehouseKind.Standard, cancellationToken);
    }

    /// <inheritdoc />
    public Task ActivateErrorLogControllerAsync(WmsErrorLogProzesse wmsErrorLogProzesse, string machineName = "")
    {
        // An empty name, which is the default, falls back to
        // EnvironmentHelper.LocalOrRemoteMachineName. A null name throws a NullReferenceException,
        // because Equals is called on it.
        if (machineName.Equals(string.Empty))
        {
            machineName = EnvironmentHelper.LocalOrRemoteMachineName;
        }

        // Activate and Delete pass the same three values: the current key, the machine name and
        // the process.
        return this.GetDependencyResolver().GetInstance<IWmsErrorLogService>()
                                     .ActivateDefaultErrorLogControllerAsync(WarenlagerKey, machineName, wmsErrorLogProzesse);
    }

    /// <inheritdoc />
    public Task DeleteErrorLogControllerAsync(WmsErrorLogProzesse wmsErrorLogProzesse, string machineName = "")
    {
        if (machineName.Equals(string.Empty))
        {
            machineName = EnvironmentHelper.LocalOrRemoteMachineName;
        }

        return this.GetDependencyResolver().GetInstance<IWmsErrorLogService>()
                                     .RemoveDefaultErrorLogControllerAsync(WarenlagerKey, machineName, wmsErrorLogProzesse);
    }

    #endregion

    #region Read-Pfad (PackTisch 7.1 Read/Write; WMMB-248-P1 + P2)

    /// <inheritdoc />
    public Task<IPicklisteEntity> GetPicklisteAsync(int picklistKey, CancellationToken cancellationToken = default)
        => _picklisteRepository.GetPicklisteAsync(picklistKey, cancellationToken);

    /// <inheritdoc />
    public Task<IList<IPicklisteExtendedEntity>> GetPicklistenAsync(CancellationToken cancellationToken = default)
        => _picklisteRepository.GetPicklistenAsync(WarenlagerKey, cancellationToken);

    /// <inheritdoc />
    public Task<IList<IPicklisteVorlageExtendedEntity>> GetPicklistTemplatesAsync(CancellationToken cancellationToken = default)
        => _picklisteRepository.GetPicklistenVorlagenAsync(WarenlagerKey, cancellationToken);

    /// <inheritdoc />
    public Task<IList<IPicklistePosExtendetEntity>> GetAllPickposAsync(int picklistKey, CancellationToken cancellationToken = default)
        => _picklisteRepository.GetAllPickposAsync(picklistKey, cancellationToken);

    #endregion
}
