/*
 * Maps BoxPlatzStatus values to localized display text, relying wholly on EnumFormatter and the
 * injected localization provider without adding behavior.
 */
using CYLATRO.MobileApp.Shared.Core.Localization;
using CYLATRO.MobileApp.Shared.Core.ViewModel.Base.Formatter;
using CYLATRO.WMS.MobileApp.Model.BoxPlatz;

namespace CYLATRO.WMS.MobileApp.ViewModel.Base.Formatter;

public class BoxPlatzStatusFormatter : EnumFormatter<BoxPlatzStatus>, IBoxPlatzStatusFormatter
{
    public BoxPlatzStatusFormatter(ILocalizationProvider localizationProvider) : base(localizationProvider)
    {
    }
}
