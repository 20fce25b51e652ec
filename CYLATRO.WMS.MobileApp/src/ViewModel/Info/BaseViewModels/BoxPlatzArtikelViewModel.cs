/*
 * Builds a summary card for one article in a box place. The title names the box place and, when
 * present, the order. Two quantity lines follow, one for what is in the box and one for what the
 * pick list still expects, each split between this article and the rest.
 */
namespace CYLATRO.WMS.MobileApp.ViewModel.Info.BaseViewModels
{
    using CYLATRO.MobileApp.Shared.Core.Localization;
    using CYLATRO.WMS.MobileApp.Model.BoxPlatz;
    using CYLATRO.WMS.MobileApp.ViewModel.Base;
    using System;

    public class BoxPlatzArtikelViewModel : BaseViewModel
    {
        public BoxPlatzArtikelViewModel(IBaseViewModelParams parameters, BoxPlatzArtikel boxPlatzArtikel, IMengeFormatter mengeFormatter)
            : base(parameters)
        {
            if (mengeFormatter == null)
            {
                throw new ArgumentNullException(nameof(mengeFormatter));
            }

            this.BoxPlatzArtikel = boxPlatzArtikel ?? throw new ArgumentNullException(nameof(boxPlatzArtikel));

            this.Model = boxPlatzArtikel;

            // An empty or null Bestellung selects the title format without an order.
            this.Title = string.IsNullOrEmpty(boxPlatzArtikel.Bestellung)
                ? this.LocalizationProvider.Localize("Info_Artikel_Boxplatz_Box_Title", boxPlatzArtikel.BoxPlatzId)
                : this.LocalizationProvider.Localize("Info_Artikel_Boxplatz_Box_Mit_Bestellung_Title", boxPlatzArtikel.BoxPlatzId, boxPlatzArtikel.Bestellung);

            // Quantity in the box besides this article, clamped at zero; for example, 10 in the
            // box with 4 of this article gives 6.
            var currentInBoxForArtikel = Math.Max(boxPlatzArtikel.IstMengeInBox - boxPlatzArtikel.IstMengeInBoxArtikel, decimal.Zero);
            // Target still open for this article; for example, a target of 7 with 4 in the box
            // gives 3. Overfilling gives 0, not a negative number.
            var remainingPickListQuantity = Math.Max(boxPlatzArtikel.SollMengeInBoxArtikel - boxPlatzArtikel.IstMengeInBoxArtikel, decimal.Zero);
            // Open target for the other articles: the box target minus the box content minus this
            // article's open target. For example, 15 − 10 − 3 = 2, again clamped at zero.
            var remainingPickListQuantityForOtherArtikel = Math.Max(boxPlatzArtikel.SollMengeInBox - boxPlatzArtikel.IstMengeInBox - remainingPickListQuantity, decimal.Zero);

            this.InBoxTitle = this.LocalizationProvider.Localize("Info_Artikel_Boxplatz_Box_Mengen_InBoxTitle");
            this.InBoxText = this.LocalizationProvider.Localize("Info_Artikel_Boxplatz_Box_Mengen_Text", mengeFormatter.FormatMenge(boxPlatzArtikel.IstMengeInBoxArtikel), mengeFormatter.FormatMenge(currentInBoxForArtikel));

            this.PicklistTitle = this.LocalizationProvider.Localize("Info_Artikel_Boxplatz_Box_Mengen_PicklisteTitle");
            // The same text key formats both pairs, with this article's value first and the other
            // articles' value second.
            this.PicklistText = this.LocalizationProvider.Localize("Info_Artikel_Boxplatz_Box_Mengen_Text", mengeFormatter.FormatMenge(remainingPickListQuantity), mengeFormatter.FormatMenge(remainingPickListQuantityForOtherArtikel));
        }

        public string Title { get; }

        public string InBoxTitle { get; }

        public string InBoxText { get; }

        public string PicklistTitle { get; }

        public string PicklistText { get; }

        public BoxPlatzArtikel BoxPlatzArtikel { get; }
    }
}
