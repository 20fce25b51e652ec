/*
 * Returns true when any content item has PosId zero; an empty sequence gives false.
 */
using CYLATRO.WMS.Domain.Contracts.Shipment.Packages;

namespace CYLATRO.WMS.Domain.Shipment.Packages.ExtensionMethods;

internal static class PackageContentItemExtensions
{
    internal static bool HasPlaceholderPackaging(this IEnumerable<IPackageContentItem> items)
    {
        return items.Select(x => x.PosId).Any(x => x == 0);
    }
}
