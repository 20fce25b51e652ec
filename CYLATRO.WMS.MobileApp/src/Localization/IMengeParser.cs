/*
 * Parses quantity text into a decimal using a culture-info container.
 */
using CYLATRO.MobileApp.Shared.Core.Localization;

namespace CYLATRO.WMS.MobileApp.Localization
{
    public interface IMengeParser : ICultureInfoContainer
    {
        decimal ParseMenge(string menge);
    }
}
