/*
 * Carries the bin location that UpdateBinLocationMetadataCommandValidator loads before its rules
 * run. Its rules treat null as a missing bin location.
 */
using CYLATRO.Framework.CQRS.Commands.Abstractions;
using CYLATRO.WMS.Domain.Contracts.BinLocationManagement.Commands;
using CYLATRO.WMS.Domain.Contracts.BinLocationManagement.Models;

namespace CYLATRO.WMS.Domain.BinLocationManagement.Commands.Contexts;

internal sealed class UpdateBinLocationMetadataContext
  : ICommandContext<UpdateBinLocationMetadataCommand>
{
  public IBinLocationListItem? BinLocation { get; set; }
}
