/*
 * Wraps the pick-list repository so callers can read pick lists, pick-list templates and pick
 * positions. Callers can also create pick lists for a warehouse and template, either from sales
 * orders or for a trolley bin. Each data method can first switch the repository's database
 * connection, then unwraps the key structs to their integer ids before delegating. The repository
 * is held for the service's lifetime and disposed with it, and a connection switch is made on that
 * shared repository and is not undone here.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using CYLATRO.Data.Contracts.Keys;
using CYLATRO.Database;
using CYLATRO.Infrastructure.Ioc;
using CYLATRO.WMS.Domain.Contracts.Pickliste;
using CYLATRO.WMS.Domain.Contracts.Domain;
using CYLATRO.WMS.Domain.Contracts.WMS.ApplicationService;

namespace CYLATRO.WMS.Domain.Picklists;

public class PicklistService : IPicklistService
{
    private readonly IPicklisteRepository _picklisteRepository;
    
    public PicklistService(IPicklisteRepository picklisteRepository)
        =>  _picklisteRepository = picklisteRepository;

    /// <summary>
    /// The null-conditional call lets Dispose run without throwing when the service was built with
    /// a null repository.
    /// </summary>
    public void Dispose() 
        => _picklisteRepository?.Dispose();
    
    public Task<IPicklisteEntity> GetPicklistAsync(PicklisteKey picklistKey, IDatabaseConnection databaseConnection = null,  CancellationToken cancellationToken = default)
    {
        // A null connection keeps whatever connection the repository already uses. A non-null one
        // is handed to the repository before the query and is not reset afterwards, as in every
        // other method here.
        if (databaseConnection != null)
            _picklisteRepository.ChangeDatabaseConnection(databaseConnection);
        
        return _picklisteRepository.GetPicklisteAsync(picklistKey.kPickliste, cancellationToken);
    }

    public Task<IList<IPicklisteExtendedEntity>> GetPicklistsAsync(WarenlagerKey warehouseKey, IDatabaseConnection databaseConnection = null,  CancellationToken cancellationToken = default)
    {
        if (databaseConnection != null)
            _picklisteRepository.ChangeDatabaseConnection(databaseConnection);
       
        return _picklisteRepository.GetPicklistenAsync(warehouseKey.kWarenlager, cancellationToken);
    }

    public Task<IList<IPicklisteVorlageExtendedEntity>> GetPicklistTemplatesAsync(WarenlagerKey warehouseKey, IDatabaseConnection databaseConnection = null,  CancellationToken cancellationToken = default)
    {
        if (databaseConnection != null)
            _picklisteRepository.ChangeDatabaseConnection(databaseConnection);
        
        return _picklisteRepository.GetPicklistenVorlagenAsync(warehouseKey.kWarenlager, cancellationToken);
    }

    public Task<IList<IPicklistePosExtendetEntity>> GetAllPickPositionsAsync(PicklisteKey picklistKey, IDatabaseConnection databaseConnection = null, CancellationToken cancellationToken = default)
    {
        if (databaseConnection != null)
            _picklisteRepository.ChangeDatabaseConnection(databaseConnection);

        return _picklisteRepository.GetAllPickposAsync(picklistKey.kPickliste, cancellationToken);
    }

    /// <summary>
    /// Unlike the other reads, this passes the whole PicklistePosKey on rather than an unwrapped
    /// integer id.
    /// </summary>
    public Task<IPicklistePosExtendetEntity> GetPickPositionAsync(PicklistePosKey picklistePosKey, IDatabaseConnection databaseConnection = null, CancellationToken cancellationToken = default)
    {
        if (databaseConnection != null)
            _picklisteRepository.ChangeDatabaseConnection(databaseConnection);

        return _picklisteRepository.GetPickposAsync(picklistePosKey, cancellationToken);
    }

    public Task<IPicklistenCreationResult> CreatePicklistAsync(WarenlagerKey warehouseKey, PicklisteVorlageKey picklistTemplateKey, VerkaufAuftragKey[] salesOrderKeys = null, IDatabaseConnection databaseConnection = null, CancellationToken cancellationToken = default)
    {
        if (databaseConnection != null)
            _picklisteRepository.ChangeDatabaseConnection(databaseConnection);

        // A null salesOrderKeys array stays null. Otherwise each key is reduced to its kAuftrag
        // id, so two orders become an int array of two ids in the same order.
        return _picklisteRepository.CreatePicklisteAsync(picklistTemplateKey.kPicklisteVorlage, warehouseKey.kWarenlager, salesOrderKeys?.Select(a => a.kAuftrag).ToArray(), cancellationToken: cancellationToken);
    }

    public Task<IPicklistenCreationResult> CreatePicklistForPickwagenAsync(WarenlagerKey warehouseKey, PicklisteVorlageKey picklistTemplateKey, WarenLagerPlatzKey trolleyKey, IDatabaseConnection databaseConnection = null, CancellationToken cancellationToken = default)
    {
        if (databaseConnection != null)
            _picklisteRepository.ChangeDatabaseConnection(databaseConnection);

        // Uses the same repository method as CreatePicklistAsync, but passes the trolley's bin id
        // by name and no sales orders.
        return _picklisteRepository.CreatePicklisteAsync(picklistTemplateKey.kPicklisteVorlage, warehouseKey.kWarenlager, kPickwagenLagerPlatz: trolleyKey.kWarenLagerPlatz, cancellationToken: cancellationToken);
    }

    /// <summary>
    /// Resolves the builder from the dependency resolver at call time rather than from a
    /// constructor parameter.
    /// </summary>
    public IPickPositionSourceBuilder BuildPickService()
        => this.GetDependencyResolver().GetInstance<IPickPositionSourceBuilder>();
}
