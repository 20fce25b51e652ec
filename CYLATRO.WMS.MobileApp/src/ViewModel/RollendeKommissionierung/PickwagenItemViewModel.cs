/*
 * One cart row in the cart selection list. It shows free, occupied and total box counts, and a
 * pick progress percentage for carts that have an article quantity.
 */
using System;
using CYLATRO.WMS.MobileApp.Model.Picklisten;
using CYLATRO.WMS.MobileApp.ViewModel.Base;

namespace CYLATRO.WMS.MobileApp.ViewModel.RollendeKommissionierung
{
    /// <summary>
    /// Anzeige des Platzes im der Platzliste
    /// </summary>
    public class PickwagenItemViewModel : BaseViewModel
    {
        public PickwagenItemViewModel(
            IBaseViewModelParams parameters,
            Kommissionierwagen kommissionierwagen)
            : base(parameters)
        {
            Kommissionierwagen = kommissionierwagen ?? throw new ArgumentNullException(nameof(kommissionierwagen));

            Model = kommissionierwagen;

            // For example, 3 free and 5 occupied boxes give a total of 8.
            var boxenCount = kommissionierwagen.FreieBoxen + kommissionierwagen.BelegteBoxen;
            DetailText = LocalizationProvider.Localize("RollendeKommissionierung_SelectPickwagen_PickwagenItem_Detail",
                kommissionierwagen.FreieBoxen, kommissionierwagen.BelegteBoxen, boxenCount);

            if (IsInBearbeitung)
            {
                // Only reached when ArtikelMenge is above zero, so the division never divides by
                // zero. Picking 30 of 120 gives 0.25 × 100 = 25. Convert.ToInt32 rounds to the
                // nearest integer, with ties going to the even number, so 12.5 becomes 12.
                // Otherwise PickPercent stays 0.
                PickPercent = Convert.ToInt32((Kommissionierwagen.ArtikelMengeGepickt / Kommissionierwagen.ArtikelMenge) * 100);
            }
        }

        public Kommissionierwagen Kommissionierwagen { get; }

        public string DetailText { get; }

        public int PickPercent { get; }

        public bool IsInBearbeitung => Kommissionierwagen.ArtikelMenge > decimal.Zero;
    }
}
