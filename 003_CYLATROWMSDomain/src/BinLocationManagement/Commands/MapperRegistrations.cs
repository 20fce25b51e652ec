using Mapster;

namespace CYLATRO.WMS.Domain.BinLocationManagement.Commands;

/// <summary>
/// Mapster registrations for Bin Location Management.
/// </summary>
internal sealed class MapperRegistrations : IRegister
{
}
