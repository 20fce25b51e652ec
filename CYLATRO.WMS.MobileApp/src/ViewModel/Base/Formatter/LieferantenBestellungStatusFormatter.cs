/*
 * Formats LieferantenBestellungStatus values as localized text. The class only forwards the
 * localization provider to EnumFormatter, which supplies all key and lookup behavior.
 */
using CYLATRO.MobileApp.Shared.Core.Localization;
using CYLATRO.MobileApp.Shared.Core.ViewModel.Base.Formatter;
using CYLATRO.WMS.MobileApp.Model.Bestellung;

namespace CYLATRO.WMS.MobileApp.ViewModel.Base.Formatter;

public class LieferantenBestellungStatusFormatter : EnumFormatter<LieferantenBestellungStatus>, ILieferantenBestellungStatusFormatter
{
    #region constructor

    public LieferantenBestellungStatusFormatter(ILocalizationProvider localizationProvider) : base(localizationProvider)
    {
    }

    #endregion constructor

}
