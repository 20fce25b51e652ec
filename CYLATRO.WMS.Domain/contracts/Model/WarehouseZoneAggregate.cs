/*
 * Models a warehouse zone that is built through a nested Builder rather than a public constructor.
 * Create and Reconstitute each return a Builder over a fresh private instance, and the flag they
 * pass decides whether Build demands a stored Id and whether it raises a creation event. Build
 * checks the Id, the warehouse key and the code, returns the first failure, and otherwise returns
 * the same instance the With methods filled. UpdateMetadata later changes code, description and
 * zone type on a built zone and raises WarehouseZoneChanged on success.
 */
using CYLATRO.Data.Contracts.Keys;
using CYLATRO.Shared.Patterns.Maybe;

namespace CYLATRO.WMS.Domain.Model.WarehouseZone;

/// <summary>
/// A warehouse zone and the rules for changing it: a zone needs a warehouse and a code.
/// </summary>
public sealed class WarehouseZoneAggregate : AggregateRoot
{
    private WarehouseZoneAggregate()
    {
    }

    /// <summary>
    /// Starts as a fresh key, so Build's IsNew() call and the event's kWarenLagerBereich read never
    /// meet null.
    /// </summary>
    public WarenLagerBereichKey Id { get; private set; } = new WarenLagerBereichKey();

    public WarenlagerKey WarehouseId { get; private set; } = new WarenlagerKey();

    public string Code { get; private set; } = string.Empty;

    public string Description { get; private set; } = string.Empty;

    public int ZoneType { get; private set; }

    /// <summary>
    /// With isNew true, Build skips the Id check and adds the creation event.
    /// </summary>
    public static Builder Create() => new Builder(isNew: true);

    /// <summary>
    /// With isNew false, Build rejects an Id for which IsNew() holds and adds no event.
    /// </summary>
    public static Builder Reconstitute() => new Builder(isNew: false);

    /// <summary>A missing description is stored empty.</summary>
    public Result UpdateMetadata(string code, May<string> description, int zoneType)
    {
        Result codeResult = CheckCode(code);
        if (!codeResult.IsSuccess)
        {
            return codeResult;
        }

        Code = code;
        Description = description.Else(string.Empty);
        ZoneType = zoneType;
        // The event carries the zone's own key value, unlike the creation event, which carries 0.
        AddDomainEvent(new WarehouseZoneChanged(Id.kWarenLagerBereich, nameof(UpdateMetadata)));
        return Result.Success();
    }

    private static Result CheckCode(string code)
    {
        if (string.IsNullOrWhiteSpace(code))
        {
            return Result.Failure("WAREHOUSE_ZONE_CODE_REQUIRED", "Zone code must not be empty.");
        }

        return Result.Success();
    }

    /// <summary>Raised by each successful change.</summary>
    public sealed record WarehouseZoneChanged(int ZoneId, string Change);

    /// <summary>
    /// Collects the values of a new or stored zone; Build checks them.
    /// </summary>
    public sealed class Builder
    {
        private readonly bool _isNew;
        /// <summary>
        /// Each builder owns one zone and mutates it in place. Build returns that same object, so
        /// With calls made after Build also change the zone already returned.
        /// </summary>
        private readonly WarehouseZoneAggregate _zone = new WarehouseZoneAggregate();

        internal Builder(bool isNew)
        {
            _isNew = isNew;
        }

        public Builder WithId(WarenLagerBereichKey id)
        {
            // A null key is replaced by a fresh one, so the later IsNew() check can run.
            _zone.Id = id ?? new WarenLagerBereichKey();
            return this;
        }

        public Builder WithWarehouseId(WarenlagerKey warehouseId)
        {
            _zone.WarehouseId = warehouseId ?? new WarenlagerKey();
            return this;
        }

        public Builder WithCode(string code)
        {
            // No default is applied here: a null code is kept until Build's CheckCode rejects it.
            _zone.Code = code;
            return this;
        }

        public Builder WithDescription(string description)
        {
            _zone.Description = description ?? string.Empty;
            return this;
        }

        public Builder WithZoneType(int zoneType)
        {
            _zone.ZoneType = zoneType;
            return this;
        }

        public Result<WarehouseZoneAggregate> Build()
        {
            // The Id is checked only for a reconstituted zone, so a new zone's Id is accepted
            // whatever it is.
            if (!_isNew && _zone.Id.IsNew())
            {
                return Result<WarehouseZoneAggregate>.Failure("WAREHOUSE_ZONE_INVALID_ZONE_ID", "Zone ID must be greater than zero.");
            }

            if (_zone.WarehouseId.IsNew())
            {
                return Result<WarehouseZoneAggregate>.Failure("WAREHOUSE_ZONE_INVALID_WAREHOUSE_ID", "Warehouse ID must be greater than zero.");
            }

            Result codeResult = CheckCode(_zone.Code);
            if (!codeResult.IsSuccess)
            {
                return Result<WarehouseZoneAggregate>.From(codeResult);
            }

            // Only new zones get the creation event, with id 0 even if WithId set a key.
            if (_isNew)
            {
                _zone.AddDomainEvent(new WarehouseZoneChanged(0, nameof(Create)));
            }

            return Result<WarehouseZoneAggregate>.Success(_zone);
        }
    }
}
