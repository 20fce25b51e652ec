using CYLATRO.MobileApp.Shared.Core.ViewModel.Base.Formatter;
using CYLATRO.WMS.MobileApp.Model.Bestellung;

namespace CYLATRO.WMS.MobileApp.ViewModel.Base.Formatter
{
    /// <summary>
    /// Formatter for <see cref="LieferantenBestellungStatus" />
    /// </summary>
    public interface ILieferantenBestellungStatusFormatter : IEnumFormatter<LieferantenBestellungStatus>
    {
    }
}
