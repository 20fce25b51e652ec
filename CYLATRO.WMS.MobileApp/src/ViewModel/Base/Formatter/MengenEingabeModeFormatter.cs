/*
 * Turns MengenEingabeMode values into localized display text; EnumFormatter does the formatting
 * and the constructor only forwards the provider.
 */
using CYLATRO.MobileApp.Shared.Core.Localization;
using CYLATRO.MobileApp.Shared.Core.ViewModel.Base.Formatter;
using CYLATRO.WMS.MobileApp.ViewModel.Components;

namespace CYLATRO.WMS.MobileApp.ViewModel.Base.Formatter;

public class MengenEingabeModeFormatter : EnumFormatter<MengenEingabeMode>, IMengenEingabeModeFormatter
{
    public MengenEingabeModeFormatter(ILocalizationProvider localizationProvider) : base(localizationProvider)
    {
    }
}
