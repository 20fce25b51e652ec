/*
 * Wraps one inventory as a selectable list row. Text shows the inventory's key, plus its comment
 * when one is present. DetailText shows the creation date above a line with the count of remaining
 * elements, and the wording of that count depends on the user's IsWmsLager option, which is read
 * once in the constructor and kept in _isWmsLager.
 */
using System;
using CYLATRO.WMS.MobileApp.Model.Benutzer;
using CYLATRO.WMS.MobileApp.Model.Inventur;
using CYLATRO.WMS.MobileApp.ViewModel.Base;

namespace CYLATRO.WMS.MobileApp.ViewModel.Inventur
{
    public class InventurItemViewModel : BaseViewModel
    {
        public Model.Inventur.Inventur Inventur { get; }

        private readonly bool _isWmsLager;

        public InventurItemViewModel(
            IBaseViewModelParams parameters,
            IUserState userState,
            Model.Inventur.Inventur inventur) : base(parameters)
        {
            // Throws ArgumentNullException when userState or its Options is null, before the
            // inventory itself is checked.
            var isWmsLager = userState?.Options?.IsWmsLager ?? throw new ArgumentNullException(nameof(inventur));
            _isWmsLager = isWmsLager;
            Inventur = inventur ?? throw new ArgumentNullException(nameof(inventur));
            Model = inventur;

            // A null or empty Kommentar selects the key-only text; otherwise the comment is passed
            // as a second format argument.
            Text = string.IsNullOrEmpty(inventur.Kommentar) 
                ? LocalizationProvider.Localize("Inventur_SelectInventur_InventurItem_Text_OhneKommentar", inventur.Key)
                : LocalizationProvider.Localize("Inventur_SelectInventur_InventurItem_Text_MitKommentar", inventur.Key, inventur.Kommentar);

            SetDetailText();
        }

        public string Text { get; }

        public string DetailText { get; set; }

        private void SetDetailText()
        {
            var angelegtAm = DateTimeFormatter.ToShortDate(Inventur.AngelegtAm);

            var ungezaehlteInv = _isWmsLager
                ? LocalizationProvider.Localize("Inventur_SelectInventur_InventurItem_UngezaehltePlaetze", Inventur.VerbliebeneElemente)
                : LocalizationProvider.Localize("Inventur_SelectInventur_InventurItem_UngezaehlteArtikel", Inventur.VerbliebeneElemente);

            // Date and count are joined with a newline so they display as two lines.
            DetailText = angelegtAm + "\n" + ungezaehlteInv;
        }
    }
}
