using CYLATRO.MobileApp.Shared.Core.ViewModel.Base.Formatter;
using CYLATRO.WMS.MobileApp.Model.Picklisten;

namespace CYLATRO.WMS.MobileApp.ViewModel.Base.Formatter
{
    /// <summary>
    /// Formatter for <see cref="QuickButtonPickProzess" />
    /// </summary>
    public interface IQuickButtonPickProzessFormatter : IEnumFormatter<QuickButtonPickProzess>
    {
        /// <summary>
        /// If true, then the formatter will include a line break, between button text and menge
        /// </summary>
        bool WithLineBreak { get; set; }
    }
}
