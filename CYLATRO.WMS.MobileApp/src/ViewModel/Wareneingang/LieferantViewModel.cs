/*
 * Wraps a supplier for a selectable list and builds its localized number text, place line and
 * address once. IsSelected is the only state that changes, and its setter notifies the view.
 */
using System;
using CYLATRO.WMS.MobileApp.Model.Lieferant;
using CYLATRO.WMS.MobileApp.ViewModel.Base;

namespace CYLATRO.WMS.MobileApp.ViewModel.Wareneingang
{
    public class LieferantViewModel : BaseViewModel
    {
        private bool _isSelected;

        public LieferantViewModel(IBaseViewModelParams parameters, Lieferant lieferant)
            : base(parameters)
        {
            Lieferant = lieferant ?? throw new ArgumentNullException(nameof(lieferant));
            Model = lieferant;

            LieferantNr = LocalizationProvider.Localize("Wareneingang_SelectBestellungOrLieferant_Lieferant_Nummer", Lieferant.LieferantNr);
            // Trim removes the stray space when Plz or Ort is empty, so an empty Plz and Ort "X"
            // give "X".
            Ort = $"{Lieferant.Plz} {Lieferant.Ort}".Trim(' ');
            // Trimming commas and spaces drops the trailing ", " when Land is empty and the
            // leading ", " when Ort is empty.
            Address = $"{Ort}, {Lieferant.Land}".Trim(',', ' ');
        }

        public Lieferant Lieferant { get; }

        public string LieferantNr { get; }

        public string Ort { get; }

        public string Address { get; }

        public bool IsSelected
        {
            get => _isSelected;
            set => Set(ref _isSelected, value);
        }
    }
}
