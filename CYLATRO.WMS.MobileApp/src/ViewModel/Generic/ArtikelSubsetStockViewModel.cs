/*
 * Loads a subset stock from the service request and builds one item view model per stock value,
 * all sharing one measurement unit collection and starting in the stock's own unit. Each item's
 * quantity change runs UpdateActiveItem and then raises OnItemMengeChanged. UpdateActiveItem makes
 * the first filtered item with an input the only active one, and zeroes and disables all the
 * others. CreateItems stores the loaded stock in _bestand, which GenerateSubsetValues later reads
 * for the default unit key, so a result must have been loaded before values are generated.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CYLATRO.MobileApp.Shared.Core.Model;
using CYLATRO.WMS.MobileApp.Model.Artikel;
using CYLATRO.WMS.MobileApp.Service.Requests.Teilmengen;
using CYLATRO.WMS.MobileApp.ViewModel.Base;
using CYLATRO.WMS.MobileApp.ViewModel.Components;

namespace CYLATRO.WMS.MobileApp.ViewModel.Generic
{
    public class ArtikelSubsetStockViewModel : ServiceObjectRequestListViewModel<ArtikelSubsetStock, ArtikelSubsetStockValueItemViewModel>
    {
        /// <summary>
        /// Guards against re-entry: if zeroing another item's Menge raises OnMengeChanged again,
        /// the nested UpdateActiveItem call returns at once instead of recursing.
        /// </summary>
        private bool _isUpdatingActiveItem;
        /// <summary>
        /// Holds the last result passed to CreateItems, and is null when that result was null.
        /// </summary>
        private ArtikelSubsetStock _bestand;

        public ArtikelSubsetStockViewModel(IBaseViewModelParams parameters, IGetTeilmengenBestandServiceRequest bestandServiceRequest) : base(parameters, bestandServiceRequest)
        {
            BestandServiceRequest = bestandServiceRequest ?? throw new ArgumentNullException(nameof(bestandServiceRequest));
        }

        public IGetTeilmengenBestandServiceRequest BestandServiceRequest { get; }
        public event Action OnItemMengeChanged;

        public override void OnDisappearing()
        {
            base.OnDisappearing();
            // Stops any pending stock request once the page is no longer shown.
            BestandServiceRequest.Cancel();
        }

        /// <summary>
        /// Rows without an input keep their stock value in the stock's unit, so the list always holds
        /// one entry per filtered row; rows with an input use that row's selected unit.
        /// </summary>
        public List<ArtikelSubsetValue> GenerateSubsetValues()
        {
            return FilteredItems.Select(vm =>
                    new ArtikelSubsetValue
                    {
                        DimensionKey = vm.StockValue.DimensionKey,
                        Value = vm.HasInputValue() ? vm.MengenEingabeViewModel.Menge : vm.StockValue.Value,
                        MeasurementUnitKey = vm.HasInputValue() ? vm.SelectedMeasurementUnit.MeasurementUnit.Key : _bestand.MeasurementUnitKey,
                    }).ToList();

        }

        /// <summary>
        /// Returns null when no filtered item has an input, and UpdateActiveItem treats that as
        /// "all items active".
        /// </summary>
        public ArtikelSubsetStockValueItemViewModel GetActiveItemViewModel()
        {
            return FilteredItems.FirstOrDefault(vm => vm.HasInputValue());
        }

        protected override void OnItemsAdded(IEnumerable<ArtikelSubsetStockValueItemViewModel> items)
        {
            // Materialises the sequence once, so the base call and the loop below see the same
            // items without enumerating twice.
            var itemsArray = items as ArtikelSubsetStockValueItemViewModel[] ?? items.ToArray();
            base.OnItemsAdded(itemsArray);

            foreach (var item in itemsArray)
            {
                // Every added item's quantity change runs Item_OnMengeChanged, and the handler is
                // detached again in OnItemsWillBeRemoved.
                item.MengenEingabeViewModel.OnMengeChanged += Item_OnMengeChanged;
            }
        }

        protected override void OnItemsWillBeRemoved(IEnumerable<ArtikelSubsetStockValueItemViewModel> items)
        {
            var itemsArray = items as ArtikelSubsetStockValueItemViewModel[] ?? items.ToArray();
            base.OnItemsWillBeRemoved(itemsArray);

            foreach (var item in itemsArray)
            {
                item.MengenEingabeViewModel.OnMengeChanged -= Item_OnMengeChanged;
            }
        }

        protected override List<ArtikelSubsetStockValueItemViewModel> CreateItems(ArtikelSubsetStock objectResult)
        {
            var viewModels = new List<ArtikelSubsetStockValueItemViewModel>();

            var bestand = objectResult;
            _bestand = bestand;
            if (bestand == null)
            {
                return viewModels;
            }

            // A single collection is built and handed to every item, so all rows offer the same
            // unit choices.
            var measurementUnits = new ObservableRangeCollection<ArtikelSubsetMeasurementUnitViewModel>(
                bestand.MeasurementUnits.Select(CreateViewModel<ArtikelSubsetMeasurementUnitViewModel>));

            // Null if none of the units has the stock's key.
            var initialMeasurementUnit = measurementUnits.FirstOrDefault(u => u.MeasurementUnit.Key == bestand.MeasurementUnitKey);

            foreach (var stockValue in bestand.StockValues)
            {
                var itemViewModel = CreateViewModel<ArtikelSubsetStockValueItemViewModel>(stockValue);
                itemViewModel.SetMeasurementUnits(measurementUnits, initialMeasurementUnit);
                itemViewModel.UpdateRestWithAnzahl(bestand.Quantity);
                viewModels.Add(itemViewModel);
            }

            return viewModels;
        }

        private void Item_OnMengeChanged(decimal menge)
        {
            // The active state is settled before listeners are told, so they already see the other
            // rows zeroed.
            UpdateActiveItem();
            OnItemMengeChanged?.Invoke();
        }

        private void UpdateActiveItem()
        {
            if (_isUpdatingActiveItem)
            {
                return;
            }

            _isUpdatingActiveItem = true;

            var activeItem = GetActiveItemViewModel();

            foreach (var item in FilteredItems)
            {
                // Example: rows A, B and C, with 5 entered on B, leave only B active while A and C
                // are set to 0 and disabled. Once every row is back to no input, activeItem is
                // null and all rows become active again.
                if (activeItem != null && activeItem != item)
                {
                    item.MengenEingabeViewModel.Menge = decimal.Zero;
                    item.IsActive = false;
                }
                else
                {
                    item.IsActive = true;
                }
            }

            _isUpdatingActiveItem = false;
        }
    }
}
