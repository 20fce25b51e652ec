/*
 * Command messages for changing bin locations, each an ICommand; the create command yields the new
 * id as an int. Keys, Type and Sort are nullable, so a command can arrive with them unset. Name
 * defaults to an empty string, which BinLocationAggregate's name check refuses.
 */
using CYLATRO.Data.Contracts.Keys;
using CYLATRO.Framework.CQRS.Commands.Abstractions;

namespace CYLATRO.WMS.Domain.Contracts.BinLocationManagement.Commands;

/// <summary>Creates a bin location; the result is the new id.</summary>
public sealed class CreateBinLocationCommand : ICommand<int>
{
    public WarenlagerKey? WarehouseId { get; set; }

    public string Name { get; set; } = string.Empty;

    public int? Type { get; set; }

    public int? Sort { get; set; }
}

/// <summary>
/// Name, Type and Sort are sent together, matching the aggregate's UpdateMetadata, which replaces
/// all three at once.
/// </summary>
public sealed class UpdateBinLocationMetadataCommand : ICommand
{
    public WarenLagerPlatzKey? BinLocationId { get; set; }

    public string Name { get; set; } = string.Empty;

    public int? Type { get; set; }

    public int? Sort { get; set; }
}

public sealed class ActivateBinLocationCommand : ICommand
{
    public WarenLagerPlatzKey? BinLocationId { get; set; }
}

public sealed class DeactivateBinLocationCommand : ICommand
{
    public WarenLagerPlatzKey? BinLocationId { get; set; }
}

public sealed class LockBinLocationCommand : ICommand
{
    public WarenLagerPlatzKey? BinLocationId { get; set; }
}

/// <summary>
/// Targets the available-stock lock flag, which is separate from the Locked status that
/// LockBinLocationCommand refers to.
/// </summary>
public sealed class LockBinLocationForAvailableStockCommand : ICommand
{
    public WarenLagerPlatzKey? BinLocationId { get; set; }
}

public sealed class UnlockBinLocationForAvailableStockCommand : ICommand
{
    public WarenLagerPlatzKey? BinLocationId { get; set; }
}

public sealed class DeleteBinLocationCommand : ICommand
{
    public WarenLagerPlatzKey? BinLocationId { get; set; }
}
