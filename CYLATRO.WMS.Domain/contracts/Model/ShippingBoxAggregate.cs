/*
 * Models a shipping box whose changes go through rules that return a Result instead of throwing.
 * Create checks warehouse, type and display id in that order and returns the first failure; on
 * success it yields a box with Id 0 and records a ShippingBoxChanged event. Reconstitute rebuilds
 * a stored box with no checks and no event. AssignToLocation and UpdateMetadata change state only
 * after their checks pass, and each success adds a ShippingBoxChanged event to the list inherited
 * from AggregateRoot, which the caller clears after storing.
 */
namespace CYLATRO.WMS.Domain.Model.ShippingBox;

/// <summary>
/// A shipping box: it belongs to a warehouse, has a type and a display id, and may stand on a bin
/// location (0 = none).
/// </summary>
public sealed class ShippingBoxAggregate : AggregateRoot
{
    /// <summary>
    /// Private, so a box comes either from Create, which checks its values, or from Reconstitute,
    /// which takes them as they are.
    /// </summary>
    private ShippingBoxAggregate(int id, int warehouseId, string displayId, int typeId, int binLocationId, IReadOnlyDictionary<string, string> attributes)
    {
        Id = id;
        WarehouseId = warehouseId;
        DisplayId = displayId;
        TypeId = typeId;
        BinLocationId = binLocationId;
        // A null dictionary becomes an empty one, so Attributes is never null after construction.
        Attributes = attributes ?? new Dictionary<string, string>();
    }

    public int Id { get; }

    public int WarehouseId { get; }

    public string DisplayId { get; private set; }

    public int TypeId { get; }

    /// <summary>
    /// Create stores the bin location it is given without checking it, while AssignToLocation
    /// accepts only values above zero, so that method can never set a box back to 0.
    /// </summary>
    public int BinLocationId { get; private set; }

    public IReadOnlyDictionary<string, string> Attributes { get; private set; }

    /// <summary>Checks the values of a new box.</summary>
    public static Result<ShippingBoxAggregate> Create(int warehouseId, string displayId, int typeId, int binLocationId, IReadOnlyDictionary<string, string> attributes)
    {
        // The checks run in a fixed order. For example, warehouseId 0 with an empty display id
        // reports only SHIPPING_BOX_INVALID_WAREHOUSE_ID.
        if (warehouseId <= 0)
        {
            return Result<ShippingBoxAggregate>.Failure("SHIPPING_BOX_INVALID_WAREHOUSE_ID", "Warehouse ID must be greater than zero.");
        }

        if (typeId <= 0)
        {
            return Result<ShippingBoxAggregate>.Failure("SHIPPING_BOX_INVALID_TYPE_ID", "Shipping box type ID must be greater than zero.");
        }

        Result displayIdResult = CheckDisplayId(displayId);
        if (!displayIdResult.IsSuccess)
        {
            // From copies the failed check's code and message into a typed result whose Value is
            // default.
            return Result<ShippingBoxAggregate>.From(displayIdResult);
        }

        // Id 0 marks a box that is not stored yet, and the creation event carries that 0 as well.
        var shippingBox = new ShippingBoxAggregate(0, warehouseId, displayId, typeId, binLocationId, attributes);
        shippingBox.AddDomainEvent(new ShippingBoxChanged(0, nameof(Create)));
        return Result<ShippingBoxAggregate>.Success(shippingBox);
    }

    /// <summary>Rebuilds a stored box as it is.</summary>
    public static ShippingBoxAggregate Reconstitute(int id, int warehouseId, string displayId, int typeId, int binLocationId, IReadOnlyDictionary<string, string> attributes)
        => new ShippingBoxAggregate(id, warehouseId, displayId, typeId, binLocationId, attributes);

    /// <summary>A box moves only to a real bin location other than its current one.</summary>
    public Result AssignToLocation(int binLocationId)
    {
        if (binLocationId <= 0)
        {
            return Result.Failure("SHIPPING_BOX_INVALID_BIN_LOCATION_ID", "Bin location ID must be greater than zero.");
        }

        // Assigning the current bin again fails, so no event is raised for it. For example, a box
        // on bin 7 given 7 returns SHIPPING_BOX_ALREADY_AT_BIN_LOCATION and keeps its state.
        if (binLocationId == BinLocationId)
        {
            return Result.Failure("SHIPPING_BOX_ALREADY_AT_BIN_LOCATION", "Shipping box already stands on this bin location.");
        }

        BinLocationId = binLocationId;
        AddDomainEvent(new ShippingBoxChanged(Id, nameof(AssignToLocation)));
        return Result.Success();
    }

    /// <summary>
    /// Replaces the display id and the whole attribute dictionary rather than merging them, and a
    /// null dictionary clears the attributes. A blank display id leaves both unchanged.
    /// </summary>
    public Result UpdateMetadata(string displayId, IReadOnlyDictionary<string, string> attributes)
    {
        Result displayIdResult = CheckDisplayId(displayId);
        if (!displayIdResult.IsSuccess)
        {
            return displayIdResult;
        }

        DisplayId = displayId;
        Attributes = attributes ?? new Dictionary<string, string>();
        AddDomainEvent(new ShippingBoxChanged(Id, nameof(UpdateMetadata)));
        return Result.Success();
    }

    /// <summary>
    /// Shared by Create and UpdateMetadata. Null, empty and whitespace-only ids all fail.
    /// </summary>
    private static Result CheckDisplayId(string displayId)
    {
        if (string.IsNullOrWhiteSpace(displayId))
        {
            return Result.Failure("SHIPPING_BOX_DISPLAY_ID_REQUIRED", "Shipping box display ID must not be empty.");
        }

        return Result.Success();
    }

    /// <summary>Raised by each successful change.</summary>
    public sealed record ShippingBoxChanged(int ShippingBoxId, string Change);
}
