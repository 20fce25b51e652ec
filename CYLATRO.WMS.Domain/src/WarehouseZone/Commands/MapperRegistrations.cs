/*
 * Registers the Mapster mapping from the zone aggregate to the zone DTO that the create and update
 * handlers use before storing a zone. It copies id, warehouse id, code, description and zone type,
 * each to the same-named member.
 */
using CYLATRO.WMS.Domain.Contracts.WarehouseZone.Models;
using CYLATRO.WMS.Domain.Model.WarehouseZone;
using Mapster;

namespace CYLATRO.WMS.Domain.WarehouseZone.Commands;

internal sealed class MapperRegistrations : IRegister
{
    public void Register(TypeAdapterConfig config)
    {
        config.NewConfig<WarehouseZoneAggregate, WarehouseZoneDto>()
            .Map(dest => dest.Id, src => src.Id)
            .Map(dest => dest.WarehouseId, src => src.WarehouseId)
            .Map(dest => dest.Code, src => src.Code)
            .Map(dest => dest.Description, src => src.Description)
            .Map(dest => dest.ZoneType, src => src.ZoneType);
    }
}
