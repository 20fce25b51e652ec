/*
 * Localizes PicklistenTyp values and swaps the resource key for one type depending on the current
 * user's options.
 */
using CYLATRO.MobileApp.Shared.Core.Localization;
using CYLATRO.MobileApp.Shared.Core.ViewModel.Base.Formatter;
using CYLATRO.WMS.MobileApp.Model.Benutzer;
using CYLATRO.WMS.MobileApp.Model.Picklisten;

namespace CYLATRO.WMS.MobileApp.ViewModel.Base.Formatter;

public class PicklistenTypFormatter : EnumFormatter<PicklistenTyp>, IPicklistenTypFormatter
{
    #region properties

    private readonly IUserState _userState;

    #endregion properties

    #region constructor

    public PicklistenTypFormatter(ILocalizationProvider localizationProvider,IUserState userState) : base(localizationProvider)
    {
        _userState = userState;
    }

    #endregion constructor

    protected override string GetKeyForEnum(PicklistenTyp value)
    {
        string key = base.GetKeyForEnum(value);

        // Example: WaAusWe with IsWmsLager false turns the base key K into K_Packtisch. If the
        // user state or its options are null, the lifted comparison is false and the key stays as
        // is.
        if (value == PicklistenTyp.WaAusWe && _userState?.Options?.IsWmsLager == false)
        {
            key += "_Packtisch";
        }

        return key;
    }
}
