/*
 * Pick-specific article entry: when both the article number and the quantity are left empty, it
 * finishes the entry with no article instead of submitting it.
 */
namespace CYLATRO.WMS.MobileApp.ViewModel.Kommissionierung
{
    using CYLATRO.MobileApp.Shared.Core;
    using CYLATRO.MobileApp.Shared.Core.Localization;
    using CYLATRO.MobileApp.Shared.Core.ViewModel.Base;
    using CYLATRO.WMS.MobileApp.Localization;
    using CYLATRO.WMS.MobileApp.Model.Benutzer;
    using CYLATRO.WMS.MobileApp.Utils;
    using CYLATRO.WMS.MobileApp.ViewModel.Base;
    using CYLATRO.WMS.MobileApp.ViewModel.Components;
    using IBaseViewModelParams = CYLATRO.WMS.MobileApp.ViewModel.Base.IBaseViewModelParams;

    public class PickArtikelEingabeViewModel : StandardArtikelEingabeViewModel
    {
        public PickArtikelEingabeViewModel(IBaseViewModelParams parameters, IDateTimeParser dateTimeParser, IMengeParser mengeParser, IUserState userState, IPopupService popupService)
            : base(parameters, dateTimeParser, mengeParser, userState, popupService)
        {
        }

        protected override void SubmitArtikel()
        {
            // An empty number means null or an empty string, and the quantity test is whatever
            // MengenUtils.IsZero accepts as zero. In this case OnFinished listeners receive null
            // and must handle it.
            if (string.IsNullOrEmpty(this.ArtikelNummer) && MengenUtils.IsZero(this.Stueckzahl))
            {
                this.OnFinished?.Invoke(null);
            }
            else
            {
                base.SubmitArtikel();
            }
        }
    }
}
