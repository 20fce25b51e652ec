/*
 * Holds one bin location's state and guards each change to it. Activate, Deactivate, Lock, the two
 * stock-lock methods and UpdateMetadata return a failure Result carrying a code and leave the
 * state untouched when their rule is broken; otherwise they change the state and queue a
 * BinLocationChanged event named after the method. Stock amounts are set only through the builder
 * and are read by HasStock, which blocks deactivation and deletion. Builder writes into a private
 * instance field by field, and Build checks the ids and the name before returning it.
 */
using CYLATRO.Shared.Patterns.Maybe;
using CYLATRO.WMS.Domain.Contracts.BinLocationManagement.Models;

namespace CYLATRO.WMS.Domain.Model.BinLocationManagement;

/// <summary>
/// A bin location and the rules for changing it. Create() starts a new one, Reconstitute() rebuilds a
/// stored one; the rule methods change the state only when they succeed.
/// </summary>
public sealed class BinLocationAggregate : AggregateRoot
{
    /// <summary>
    /// Used by CheckName for both UpdateMetadata and Build: a 50-character name passes, while a
    /// 51-character name fails with BIN_LOCATION_VALIDATION_FAILED.
    /// </summary>
    internal const int MaximumNameLength = 50;

    /// <summary>
    /// Private, so instances come only from the nested Builder.
    /// </summary>
    private BinLocationAggregate()
    {
    }

    public int Id { get; private set; }

    public int WarehouseId { get; private set; }

    public string Name { get; private set; } = string.Empty;

    public BinLocationStatus Status { get; private set; }

    public int Type { get; private set; }

    public May<int> Sort { get; private set; }

    public bool LockedForAvailableStock { get; private set; }

    /// <summary>
    /// No rule method changes this value; only WithStock sets it.
    /// </summary>
    public int AvailableStock { get; private set; }

    public int ReservedStock { get; private set; }

    public bool IsInventoryManaged { get; private set; }

    /// <summary>True while available or reserved stock lies on the bin location.</summary>
    public bool HasStock => AvailableStock > 0 || ReservedStock > 0;

    public static Builder Create() => new Builder(isNew: true);

    /// <summary>
    /// A reconstituted bin location must have a positive Id, which Build enforces; Create does not
    /// require one.
    /// </summary>
    public static Builder Reconstitute() => new Builder(isNew: false);

    public Result Activate()
    {
        // Only an already-active location fails, so Inactive → Active and Locked → Active both
        // succeed.
        if (Status == BinLocationStatus.Active)
        {
            return Result.Failure("BIN_LOCATION_ALREADY_ACTIVE", "Bin location is already active.");
        }

        Status = BinLocationStatus.Active;
        AddDomainEvent(new BinLocationChanged(Id, nameof(Activate)));
        return Result.Success();
    }

    /// <summary>A bin location that holds stock cannot be switched off.</summary>
    public Result Deactivate()
    {
        // The status check comes first. For example, an inactive location with reserved stock
        // reports BIN_LOCATION_ALREADY_INACTIVE, while a locked location with AvailableStock 0 and
        // ReservedStock 3 gets BIN_LOCATION_HAS_STOCK and stays Locked.
        if (Status == BinLocationStatus.Inactive)
        {
            return Result.Failure("BIN_LOCATION_ALREADY_INACTIVE", "Bin location is already inactive.");
        }

        if (HasStock)
        {
            return Result.Failure("BIN_LOCATION_HAS_STOCK", "Bin location still holds stock.");
        }

        Status = BinLocationStatus.Inactive;
        AddDomainEvent(new BinLocationChanged(Id, nameof(Deactivate)));
        return Result.Success();
    }

    public Result Lock()
    {
        // Lock has no stock check, so a location holding stock can still be locked.
        if (Status == BinLocationStatus.Locked)
        {
            return Result.Failure("BIN_LOCATION_ALREADY_LOCKED", "Bin location is already locked.");
        }

        Status = BinLocationStatus.Locked;
        AddDomainEvent(new BinLocationChanged(Id, nameof(Lock)));
        return Result.Success();
    }

    public Result LockForAvailableStock()
    {
        // This flag is independent of Status and can be set on an active, inactive or locked
        // location.
        if (LockedForAvailableStock)
        {
            return Result.Failure("BIN_LOCATION_ALREADY_LOCKED_FOR_AVAILABLE_STOCK", "Bin location is already locked for available stock.");
        }

        LockedForAvailableStock = true;
        AddDomainEvent(new BinLocationChanged(Id, nameof(LockForAvailableStock)));
        return Result.Success();
    }

    public Result UnlockForAvailableStock()
    {
        if (!LockedForAvailableStock)
        {
            return Result.Failure("BIN_LOCATION_NOT_LOCKED_FOR_AVAILABLE_STOCK", "Bin location is not locked for available stock.");
        }

        LockedForAvailableStock = false;
        AddDomainEvent(new BinLocationChanged(Id, nameof(UnlockForAvailableStock)));
        return Result.Success();
    }

    /// <summary>Checks only: a bin location that holds stock cannot be deleted.</summary>
    public Result ValidateForDeletion()
    {
        // Changes no state and queues no event.
        if (HasStock)
        {
            return Result.Failure("BIN_LOCATION_HAS_STOCK", "Bin location still holds stock.");
        }

        return Result.Success();
    }

    public Result UpdateMetadata(string name, int type, May<int> sort)
    {
        // The name is checked before anything is assigned, so a bad name leaves Name, Type and
        // Sort all unchanged; Type and Sort themselves are not validated.
        Result nameResult = CheckName(name);
        if (!nameResult.IsSuccess)
        {
            return nameResult;
        }

        Name = name;
        Type = type;
        Sort = sort;
        AddDomainEvent(new BinLocationChanged(Id, nameof(UpdateMetadata)));
        return Result.Success();
    }

    private static Result CheckName(string name)
    {
        // Only null or empty names fail here; a whitespace-only name such as three spaces passes.
        if (string.IsNullOrEmpty(name))
        {
            return Result.Failure("BIN_LOCATION_VALIDATION_FAILED", "Bin location name must not be empty.");
        }

        // Length counts UTF-16 code units, not displayed characters.
        if (name.Length > MaximumNameLength)
        {
            return Result.Failure("BIN_LOCATION_VALIDATION_FAILED", "Bin location name must not exceed 50 characters.");
        }

        return Result.Success();
    }

    /// <summary>Raised by each successful change.</summary>
    public sealed record BinLocationChanged(int BinLocationId, string Change);

    /// <summary>
    /// Collects the values of a new or stored bin location; Build checks them.
    /// </summary>
    public sealed class Builder
    {
        private readonly bool _isNew;
        /// <summary>
        /// Each With call writes directly into this instance, bypassing the rule methods, so no
        /// events are queued for these values.
        /// </summary>
        private readonly BinLocationAggregate _binLocation = new BinLocationAggregate();

        internal Builder(bool isNew)
        {
            _isNew = isNew;
        }

        public Builder WithId(int id)
        {
            _binLocation.Id = id;
            return this;
        }

        public Builder WithWarehouseId(int warehouseId)
        {
            _binLocation.WarehouseId = warehouseId;
            return this;
        }

        public Builder WithName(string name)
        {
            _binLocation.Name = name;
            return this;
        }

        public Builder WithStatus(BinLocationStatus status)
        {
            _binLocation.Status = status;
            return this;
        }

        public Builder WithType(int type)
        {
            _binLocation.Type = type;
            return this;
        }

        public Builder WithSort(May<int> sort)
        {
            _binLocation.Sort = sort;
            return this;
        }

        public Builder WithStockLock(bool lockedForAvailableStock)
        {
            _binLocation.LockedForAvailableStock = lockedForAvailableStock;
            return this;
        }

        public Builder WithStock(int availableStock, int reservedStock, bool isInventoryManaged)
        {
            _binLocation.AvailableStock = availableStock;
            _binLocation.ReservedStock = reservedStock;
            _binLocation.IsInventoryManaged = isInventoryManaged;
            return this;
        }

        public Result<BinLocationAggregate> Build()
        {
            // New locations skip this check, so Create().WithWarehouseId(3).WithName("A1").Build()
            // succeeds with Id 0, whereas Reconstitute() with the same values fails with
            // BIN_LOCATION_INVALID_BIN_LOCATION_ID.
            if (!_isNew && _binLocation.Id <= 0)
            {
                return Result<BinLocationAggregate>.Failure("BIN_LOCATION_INVALID_BIN_LOCATION_ID", "Bin location ID must be greater than zero.");
            }

            // Applies in both modes; a warehouse id of 0 or below fails.
            if (_binLocation.WarehouseId <= 0)
            {
                return Result<BinLocationAggregate>.Failure("BIN_LOCATION_INVALID_WAREHOUSE_ID", "Warehouse ID must be greater than zero.");
            }

            Result nameResult = CheckName(_binLocation.Name);
            if (!nameResult.IsSuccess)
            {
                // Passes on the name failure from CheckName as a typed result.
                return Result<BinLocationAggregate>.From(nameResult);
            }

            if (_isNew)
            {
                // Only new locations get a creation event, carrying id 0; reconstituted ones are
                // returned with no pending events.
                _binLocation.AddDomainEvent(new BinLocationChanged(0, nameof(Create)));
            }

            return Result<BinLocationAggregate>.Success(_binLocation);
        }
    }
}
