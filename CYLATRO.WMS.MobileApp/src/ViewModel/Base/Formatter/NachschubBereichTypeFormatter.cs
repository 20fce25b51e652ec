/*
 * Provides localized labels for NachschubBereichType values, inheriting every bit of key building
 * and lookup from EnumFormatter unchanged.
 */
using CYLATRO.MobileApp.Shared.Core.Localization;
using CYLATRO.MobileApp.Shared.Core.ViewModel.Base.Formatter;
using CYLATRO.WMS.MobileApp.Model.Picklisten.Nachschub;

namespace CYLATRO.WMS.MobileApp.ViewModel.Base.Formatter;

public class NachschubBereichTypeFormatter : EnumFormatter<NachschubBereichType>, INachschubBereichTypeFormatter
{
    public NachschubBereichTypeFormatter(ILocalizationProvider localizationProvider) : base(localizationProvider)
    {
    }
}
