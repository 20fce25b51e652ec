/*
 * Builds a read-only row for one storage place in an inventory. The row shows the place's name,
 * its counted flag, and a localized detail line with the formatted actual and target quantities,
 * all taken once from the place at construction.
 */
using System;
using CYLATRO.MobileApp.Shared.Core.Localization;
using CYLATRO.MobileApp.Shared.Core.ViewModel.Base;
using CYLATRO.MobileApp.Shared.Core.Properties;
using CYLATRO.WMS.MobileApp.ViewModel.Base;
using BaseViewModel = CYLATRO.WMS.MobileApp.ViewModel.Base.BaseViewModel;
using IBaseViewModelParams = CYLATRO.WMS.MobileApp.ViewModel.Base.IBaseViewModelParams;

namespace CYLATRO.WMS.MobileApp.ViewModel.Inventur
{
    public class InventurPlatzViewModel : BaseViewModel
    {
        public string Name { get; }

        public string DetailText { get; }

        public bool InvGezaehlt { get; }

        /// <summary>
        /// This property is settable, but Name, InvGezaehlt and DetailText are fixed at
        /// construction and do not follow a later change.
        /// </summary>
        public Model.WarenLagerPlatz.WarenLagerPlatzInventur Platz { get; set; }

        public InventurPlatzViewModel(
            [NotNull] IBaseViewModelParams parameters,
            [NotNull] Model.WarenLagerPlatz.WarenLagerPlatzInventur platz,
            [NotNull] IMengeFormatter mengeFormatter) : base(parameters)
        {
            // The formatter is used only inside this constructor and is not kept.
            if (mengeFormatter == null) throw new ArgumentNullException(nameof(mengeFormatter));
            Platz = platz ?? throw new ArgumentNullException(nameof(platz));
            Model = platz;

            Name = platz.Name;
            InvGezaehlt = platz.InvGezaehlt;

            var formattedIstMenge = mengeFormatter.FormatMenge(platz.IstMenge);
            var formattedSollMenge = mengeFormatter.FormatMenge(platz.SollMenge);
            DetailText = LocalizationProvider.Localize(
                "Inventur_SelectLagerPlatz_Platz_Detail",
                formattedIstMenge,
                formattedSollMenge);
        }
    }
}
