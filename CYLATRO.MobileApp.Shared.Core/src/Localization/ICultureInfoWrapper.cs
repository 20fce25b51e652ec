using System.Globalization;

namespace CYLATRO.MobileApp.Shared.Core.Localization
{
    /// <summary>
    /// Holder for the currently selected culture; settable so it can be swapped at runtime.
    /// </summary>
    public interface ICultureInfoWrapper
    {
        /// <summary>
        /// Enthält die Information für die aktuell ausgewählte Kultur
        /// </summary>
        CultureInfo CultureInfo { get; set; }
    }
}
