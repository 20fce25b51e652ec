/*
 * Holds an entered subset quantity with its dimensions and keeps Title as "quantity x dimensions".
 * The title is rebuilt every time Stueckzahl is set.
 */
using CYLATRO.MobileApp.Shared.Core.Localization;
using CYLATRO.MobileApp.Shared.Core.ViewModel.Base;
using CYLATRO.WMS.MobileApp.Model.WarenBuchung;

namespace CYLATRO.WMS.MobileApp.ViewModel.Kommissionierung
{
    public sealed class SubsetInputResultViewModel : BaseViewModel
    {
        private readonly IMengeFormatter _mengeFormatter;
        private string _title;
        private decimal _stueckzahl;

        public SubsetInputResultViewModel(
            IBaseViewModelParams parameters,
            IMengeFormatter mengeFormatter,
            SubsetInputResult model)
            : base(parameters)
        {
            _mengeFormatter = mengeFormatter
                ?? throw new System.ArgumentNullException(nameof(mengeFormatter));

            // This setter already builds a title, but SubsetDimensionen is still null then, so
            // that title lacks dimensions. The explicit UpdateTitle below rebuilds it with them.
            Stueckzahl = model.Stueckzahl;
            SubsetDimensionen = model.SubsetDimensionen;

            UpdateTitle();
        }

        public string SubsetDimensionen { get; }

        public string Title
        {
            get => _title;
            set => Set(ref _title, value);
        }

        public decimal Stueckzahl
        {
            get => _stueckzahl;
            set
            {
                // Only Title raises a change through Set. The field assignment itself notifies
                // nothing.
                _stueckzahl = value;
                UpdateTitle();
            }
        }

        private void UpdateTitle()
        {
            var menge = _mengeFormatter?.FormatMenge(Stueckzahl);
            Title = menge + " x " + SubsetDimensionen;
        }
    }
}
