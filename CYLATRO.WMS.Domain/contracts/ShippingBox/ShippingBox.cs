/*
 * Declares the shipping box contracts. A write repository loads one box as a Result, checks
 * display ids per warehouse and box types, and adds, saves or deletes boxes through
 * ShippingBoxDto. A read repository hands out composable IQueryable lists of a warehouse's boxes
 * and of box types. Command and query classes carry the inputs of those calls. The type id is an
 * LHMTypKey everywhere except ShippingBoxDto.TypeId, a plain int, and creation reports the new box
 * as an int on the command but as an LhmKey from AddAsync.
 */
using CYLATRO.Data.Contracts.Keys;
using CYLATRO.WMS.Domain.Contracts.ShippingBox.Models;
using CYLATRO.WMS.Domain.Model;

namespace CYLATRO.WMS.Domain.Contracts.ShippingBox
{
    /// <summary>
    /// Write side of shipping boxes.
    /// </summary>
    public interface IShippingBoxRepository
    {
        /// <summary>Fails when no shipping box has the id.</summary>
        Task<Result<ShippingBoxDto>> GetByIdAsync(LhmKey shippingBoxId, CancellationToken cancellationToken);

        /// <summary>
        /// True when a box of the warehouse has the display id; the excluded box (if any) does not count.
        /// </summary>
        Task<bool> DisplayIdExistsAsync(WarenlagerKey warehouseId, string displayId, LhmKey? excludeShippingBoxId, CancellationToken cancellationToken);

        /// <summary>
        /// Takes an LHMTypKey, while ShippingBoxDto stores the type as an int.
        /// </summary>
        Task<bool> TypeExistsAsync(LHMTypKey typeId, CancellationToken cancellationToken);

        /// <summary>Stores a new box and returns its key.</summary>
        Task<LhmKey> AddAsync(ShippingBoxDto shippingBox, CancellationToken cancellationToken);

        /// <summary>
        /// Returns no key, unlike AddAsync; the box is known only through the DTO passed in.
        /// </summary>
        Task SaveAsync(ShippingBoxDto shippingBox, CancellationToken cancellationToken);

        Task DeleteAsync(LhmKey shippingBoxId, CancellationToken cancellationToken);
    }

    /// <summary>
    /// Read side of shipping boxes.
    /// </summary>
    public interface IShippingBoxQueryRepository
    {
        /// <summary>
        /// An IQueryable does not run until it is enumerated, so callers can add filters, sorting
        /// or paging before the query executes.
        /// </summary>
        IQueryable<IShippingBoxListItem> QueryShippingBoxes(WarenlagerKey warehouseId);

        IQueryable<IShippingBoxTypeItem> QueryShippingBoxTypes();
    }
}

namespace CYLATRO.WMS.Domain.Contracts.ShippingBox.Models
{
    /// <summary>
    /// A shipping box as it is written to storage.
    /// </summary>
    public sealed class ShippingBoxDto
    {
        public LhmKey Id { get; init; } = new LhmKey();

        public WarenlagerKey WarehouseId { get; init; } = new WarenlagerKey();

        public string DisplayId { get; init; } = string.Empty;

        public int TypeId { get; init; }

        public WarenLagerPlatzKey BinLocationId { get; init; } = new WarenLagerPlatzKey();

        /// <summary>
        /// Defaults to an empty dictionary, so an unset value is empty, not null.
        /// </summary>
        public IReadOnlyDictionary<string, string> Attributes { get; init; } = new Dictionary<string, string>();
    }

    public interface IShippingBoxListItem
    {
        LhmKey ShippingBoxId { get; }

        WarenlagerKey WarehouseId { get; }

        string DisplayId { get; }

        LHMTypKey TypeId { get; }

        WarenLagerPlatzKey BinLocationId { get; }
    }

    public interface IShippingBoxTypeItem
    {
        LHMTypKey TypeId { get; }

        string Name { get; }
    }
}

namespace CYLATRO.WMS.Domain.Contracts.ShippingBox.Commands
{
    using CYLATRO.Framework.CQRS.Commands.Abstractions;

    /// <summary>Creates a shipping box; the result is its id.</summary>
    public sealed class CreateShippingBoxCommand : ICommand<int>
    {
        public WarenlagerKey WarehouseId { get; set; } = new WarenlagerKey();

        public string DisplayId { get; set; } = string.Empty;

        public LHMTypKey TypeId { get; set; } = new LHMTypKey();

        public WarenLagerPlatzKey BinLocationId { get; set; } = new WarenLagerPlatzKey();

        public IReadOnlyDictionary<string, string> Attributes { get; set; } = new Dictionary<string, string>();
    }

    public sealed class UpdateShippingBoxMetadataCommand : ICommand
    {
        public LhmKey ShippingBoxId { get; set; } = new LhmKey();

        /// <summary>
        /// Carries no warehouse. A check with DisplayIdExistsAsync can take the warehouse from the
        /// box loaded by GetByIdAsync and pass ShippingBoxId as excludeShippingBoxId, so the box's
        /// own current id does not count.
        /// </summary>
        public string DisplayId { get; set; } = string.Empty;

        public IReadOnlyDictionary<string, string> Attributes { get; set; } = new Dictionary<string, string>();
    }

    public sealed class AssignShippingBoxToLocationCommand : ICommand
    {
        public LhmKey ShippingBoxId { get; set; } = new LhmKey();

        public WarenLagerPlatzKey BinLocationId { get; set; } = new WarenLagerPlatzKey();
    }

    public sealed class DeleteShippingBoxCommand : ICommand
    {
        public LhmKey ShippingBoxId { get; set; } = new LhmKey();
    }
}

namespace CYLATRO.WMS.Domain.Contracts.ShippingBox.Queries
{
    using CYLATRO.Framework.CQRS.Queries.Abstractions;

    public sealed class QueryShippingBoxesQuery : IQuery<IQueryable<IShippingBoxListItem>>
    {
        public WarenlagerKey WarehouseId { get; init; } = new WarenlagerKey();
    }

    /// <summary>
    /// Has no members, so box types are not filtered by warehouse, in line with
    /// QueryShippingBoxTypes, which takes no argument.
    /// </summary>
    public sealed class QueryShippingBoxTypesQuery : IQuery<IQueryable<IShippingBoxTypeItem>>
    {
    }
}
