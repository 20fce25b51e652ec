/*
 * Maps one object to a destination type, or maps a non-generic IList to a typed list.
 */
using System.Collections.Generic;

namespace CYLATRO.WMS.MobileApp.Model.Mappings;

public interface IDataMapper
{
    TDestination Map<TDestination>(object source);

    List<TDestination> MapList<TDestination>(System.Collections.IList source);
}
