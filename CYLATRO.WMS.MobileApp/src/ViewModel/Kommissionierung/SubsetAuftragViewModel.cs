/*
 * A row for a subset order. It copies the quantities, dimensions, order number and finished flag
 * from the SubsetAuftrag, then sets Title to "quantity x dimensions" and Details to the order
 * number. The copied values are fixed after construction. Title can be set from outside; Details
 * only from inside.
 */
using CYLATRO.MobileApp.Shared.Core.Localization;
using CYLATRO.MobileApp.Shared.Core.ViewModel.Base;
using CYLATRO.WMS.MobileApp.Model.Picklisten;

namespace CYLATRO.WMS.MobileApp.ViewModel.Kommissionierung
{
    public class SubsetAuftragViewModel : BaseViewModel
    {
        private readonly IMengeFormatter _mengeFormatter;
        private string _title;
        private string _details;

        public SubsetAuftragViewModel(
            IBaseViewModelParams parameters,
            IMengeFormatter mengeFormatter,
            SubsetAuftrag model)
            : base(parameters)
        {
            _mengeFormatter = mengeFormatter
                ?? throw new System.ArgumentNullException(nameof(mengeFormatter));

            Stueckzahl = model.Stueckzahl;
            StueckzahlAuftrag = model.StueckzahlAuftrag;
            SubsetDimensionen = model.SubsetDimensionen;
            AuftragsNummer = model.AuftragsNummer;
            IsFinished = model.IsFinished;

            // Both texts are built only after the fields above are copied, since they read those
            // properties.
            UpdateTitle();
            UpdateDetails();
        }

        public decimal Stueckzahl { get; }

        public decimal StueckzahlAuftrag { get; }

        public string SubsetDimensionen { get; }

        public string AuftragsNummer { get; }

        public bool IsFinished { get; }

        public string Title
        {
            get => _title;
            set => Set(ref _title, value);
        }

        public string Details
        {
            get => _details;
            private set => Set(ref _details, value);
        }

        private void UpdateDetails() => Details = AuftragsNummer;

        private void UpdateTitle()
        {
            // The formatter receives the picked and the order quantity together. If menge were
            // null, concatenation would treat it as empty and the title would read " x " followed
            // by the dimensions.
            var menge = _mengeFormatter?.FormatMenge(Stueckzahl, StueckzahlAuftrag);
            Title = menge + " x " + SubsetDimensionen;
        }
    }
}
