/*
 * Per-command state for LockBinLocationForAvailableStockCommand. It carries the looked-up bin
 * location list item, which is null until something assigns it.
 */
using CYLATRO.Framework.CQRS.Commands.Abstractions;
using CYLATRO.WMS.Domain.Contracts.BinLocationManagement.Commands;
using CYLATRO.WMS.Domain.Contracts.BinLocationManagement.Models;

namespace CYLATRO.WMS.Domain.BinLocationManagement.Commands.Contexts;

internal sealed class LockBinLocationForAvailableStockContext
  : ICommandContext<LockBinLocationForAvailableStockCommand>
{
  public IBinLocationListItem? BinLocation { get; set; }
}
