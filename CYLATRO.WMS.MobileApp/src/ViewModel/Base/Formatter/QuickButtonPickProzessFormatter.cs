/*
 * Formats QuickButtonPickProzess values and folds line breaks into spaces unless WithLineBreak is
 * set.
 */
using CYLATRO.MobileApp.Shared.Core.Localization;
using CYLATRO.MobileApp.Shared.Core.ViewModel.Base.Formatter;
using CYLATRO.WMS.MobileApp.Model.Picklisten;

namespace CYLATRO.WMS.MobileApp.ViewModel.Base.Formatter;

public class QuickButtonPickProzessFormatter : EnumFormatter<QuickButtonPickProzess>, IQuickButtonPickProzessFormatter
{
    #region properties

    public bool WithLineBreak { get; set; }

    #endregion properties

    #region constructor

    public QuickButtonPickProzessFormatter(ILocalizationProvider localizationProvider) : base(localizationProvider)
    {
    }

    #endregion constructor

    #region method

    public override string FormatEnum(QuickButtonPickProzess value)
    {
        string valueStr = base.FormatEnum(value);

        // WithLineBreak defaults to false, so "A\nB" becomes "A B". Only "\n" is replaced, so a
        // "\r" stays in the text.
        if (WithLineBreak == false)
        {
            valueStr = valueStr.Replace("\n", " ");
        }

        return valueStr;
    }

    #endregion method
}
