/*
 * Drives a page where the user confirms cut quantities for each stock item of an order subset. The
 * constructor builds the item list from the domain's subset request and seeds its measurement
 * units. Each confirmation marks one item finished and passes its dimension key, order value,
 * quantity and unit to the domain, along with whether every item is now finished. The introduction
 * text is then rebuilt from the domain's current subset.
 */
using System;
using System.Linq;
using CYLATRO.MobileApp.Shared.Core.Localization;
using CYLATRO.MobileApp.Shared.Core.ViewModel.Base;
using CYLATRO.WMS.MobileApp.Domain;
using CYLATRO.WMS.MobileApp.ViewModel.Base;

namespace CYLATRO.WMS.MobileApp.ViewModel.Generic
{
    public class TeilmengenAuftragZuschnittViewModel : PageViewModel
    {
        private readonly IAuftragZuschnittDomain _domain;

        public TeilmengenAuftragZuschnittViewModel(IAuftragZuschnittDomain domain,
                                                   IPageViewModelParams parameters)
            : base(parameters)
        {
            _domain = domain ?? throw new ArgumentNullException(nameof(domain));

            DoPlayReadySoundOnAppearing = true;

            AuftragViewModel = CreateSubViewModel<AuftragSubsetStockViewModel>(domain.TeilmengeFromAuftragServiceRequest);
            // The bestand request's Result is read once, at construction, so the units reflect
            // whatever that request holds at that moment.
            AuftragViewModel.SetMeasurementUnits(domain.BestandServiceRequest.Result, domain.SubsetDimensionInProgress);

            ConfirmationCommand = CreateCommand(Conformation);
        }

        public AuftragSubsetStockViewModel AuftragViewModel { get; }
        public RelayCommand ConfirmationCommand { get; }

        protected override void OnAppearing(Boolean isPushed)
        {
            base.OnAppearing(isPushed);

            var auftragsNummer = _domain.AuftragInProgress.AuftragsNummer;
            Title = LocalizationProvider.Localize("TeilmengenAuftragZuschnitt_Title", auftragsNummer);

            UpdateTitle();
        }

        private void Conformation(Object viewModel)
        {
            // Any argument that is not an item view model is ignored, and the domain is not
            // called.
            if (viewModel is AuftragSubsetStockValueItemViewModel currentItem)
            {
                var dimensionKey = currentItem.StockValue.DimensionKey;
                var menge = currentItem.RestEingabeViewModel.Menge;
                var auftragValue = currentItem.AuftragValue;
                var measurementUnitKey = currentItem.SelectedMeasurementUnit.MeasurementUnit.Key;
                // The item is flagged before the All check so that it counts as finished. When it
                // was the last open item, allItemsFinished becomes true for this call.
                currentItem.IsFinished = true;
                var allItemsFinished = AuftragViewModel.Items.All(i => i.IsFinished);
                _domain.ConfirmZuschnitt(dimensionKey, auftragValue, menge, measurementUnitKey, allItemsFinished);

                // Refreshed after the domain call so the introduction shows the subset the domain
                // now reports as in progress.
                UpdateTitle();
            }
        }

        private void UpdateTitle()
        {
            AuftragViewModel.Title = LocalizationProvider.Localize("TeilmengenAuftragZuschnitt_Introduction",
                                                                   _domain.SubsetInProgress);
        }
    }
}
