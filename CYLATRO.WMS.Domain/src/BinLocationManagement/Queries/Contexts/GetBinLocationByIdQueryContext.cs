using CYLATRO.Framework.CQRS.Queries.Abstractions;
using CYLATRO.WMS.Domain.Contracts.BinLocationManagement.Models;
using CYLATRO.WMS.Domain.Contracts.BinLocationManagement.Queries;

namespace CYLATRO.WMS.Domain.BinLocationManagement.Queries.Contexts;

/// <summary>
/// Query context for a <see cref="GetBinLocationByIdQuery"/>, holding the bin location.
/// </summary>
internal sealed class GetBinLocationByIdQueryContext : IQueryContext<GetBinLocationByIdQuery>
{
   /// <summary>
   /// Null until the location is looked up by its id; callers must check for null before use.
   /// </summary>
   public IBinLocationListItem? BinLocation { get; set; }
}
