/*
 * Registers how Mapster turns a BinLocationAggregate into the BinLocationDto that the command
 * handlers pass to the repository.
 */
using CYLATRO.WMS.Domain.Contracts.BinLocationManagement;
using CYLATRO.WMS.Domain.Model.BinLocationManagement;
using Mapster;

namespace CYLATRO.WMS.Domain.BinLocationManagement.Commands;

/// <summary>
/// Mapster registrations for Bin Location Management.
/// </summary>
internal sealed class MapperRegistrations : IRegister
{
    /// <summary>
    /// Sort is read with ForceGetValue only after HasValue is confirmed. So May&lt;int&gt;(3) maps
    /// to 3, and NoValue never reaches ForceGetValue.
    /// </summary>
    public void Register(TypeAdapterConfig config)
    {
        // An unset sort is stored as null.
        config.NewConfig<BinLocationAggregate, BinLocationDto>()
            .Map(dest => dest.Id, src => src.Id)
            .Map(dest => dest.WarehouseId, src => src.WarehouseId)
            .Map(dest => dest.Name, src => src.Name)
            .Map(dest => dest.Status, src => src.Status)
            .Map(dest => dest.Type, src => src.Type)
            .Map(dest => dest.Sort, src => src.Sort.HasValue ? src.Sort.ForceGetValue() : (int?)null)
            .Map(dest => dest.LockedForAvailableStock, src => src.LockedForAvailableStock);
    }
}
