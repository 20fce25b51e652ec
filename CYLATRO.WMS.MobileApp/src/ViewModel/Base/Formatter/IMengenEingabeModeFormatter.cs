using CYLATRO.MobileApp.Shared.Core.ViewModel.Base.Formatter;
using CYLATRO.WMS.MobileApp.ViewModel.Components;

namespace CYLATRO.WMS.MobileApp.ViewModel.Base.Formatter
{
    /// <summary>
    /// Formatter for <see cref="MengenEingabeMode" />
    /// </summary>
    public interface IMengenEingabeModeFormatter : IEnumFormatter<MengenEingabeMode>
    {
    }
}
