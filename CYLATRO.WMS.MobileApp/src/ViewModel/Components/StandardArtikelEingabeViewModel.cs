/*
 * Concrete article entry view model that fixes the generic base to Artikel and
 * WarenBuchungArtikelInfoWithArtikelKey. It passes every dependency through unchanged, so all
 * behavior comes from ArtikelEingabeViewModel.
 */
using CYLATRO.MobileApp.Shared.Core;
using CYLATRO.MobileApp.Shared.Core.Localization;
using CYLATRO.WMS.MobileApp.Localization;
using CYLATRO.WMS.MobileApp.Model.Artikel;
using CYLATRO.WMS.MobileApp.Model.Benutzer;
using CYLATRO.WMS.MobileApp.Model.WarenBuchung;
using CYLATRO.WMS.MobileApp.ViewModel.Base;

namespace CYLATRO.WMS.MobileApp.ViewModel.Components
{
    public class StandardArtikelEingabeViewModel : ArtikelEingabeViewModel<Artikel, WarenBuchungArtikelInfoWithArtikelKey>
    {
        public StandardArtikelEingabeViewModel(
            IBaseViewModelParams parameters,
            IDateTimeParser dateTimeParser,
            IMengeParser mengeParser,
            IUserState userState,
            IPopupService popupService
        ) : base(
            parameters,
            dateTimeParser,
            mengeParser,
            userState,
            popupService
        )
        {
        }
    }
}
