/*
 * Row for one order subset value, showing the order quantity formatted as text and an editable
 * rest quantity in whole steps. The rest starts as the stock value for the same dimension minus
 * the order value. A rest of zero marks the row finished, which disables it and pins the rest to
 * 0. Changing the selected unit rescales both quantities by the ratio of the two unit factors.
 */
using CYLATRO.MobileApp.Shared.Core.Localization;
using CYLATRO.MobileApp.Shared.Core.Model;
using CYLATRO.WMS.MobileApp.Model.Artikel;
using CYLATRO.WMS.MobileApp.ViewModel.Base;
using CYLATRO.WMS.MobileApp.ViewModel.Components;
using System;
using CYLATRO.WMS.MobileApp.Utils;

namespace CYLATRO.WMS.MobileApp.ViewModel.Generic
{
    public class AuftragSubsetStockValueItemViewModel : BaseViewModel
    {
        private readonly IMengeFormatter _mengeFormatter;
        private ArtikelSubsetMeasurementUnitViewModel _selectedMeasurementUnit;
        private string _auftragValueString;
        private decimal _auftragValue;
        private bool _isActive;
        private bool _isFinished;

        public AuftragSubsetStockValueItemViewModel(IBaseViewModelParams parameters, AuftragSubsetStockValue stockValue, IMengeFormatter mengeFormatter) : base(parameters)
        {
            _mengeFormatter = mengeFormatter ?? throw new ArgumentNullException(nameof(mengeFormatter));
            StockValue = stockValue ?? throw new ArgumentNullException(nameof(stockValue));
            AuftragValue = stockValue.Value;
            
            RestTitle = LocalizationProvider.Localize("TeilmengenZuschnitt_Rest_Title");
            UnitTitle = LocalizationProvider.Localize("TeilmengenZuschnitt_Unit_Title");

            Name = stockValue.DisplayName;

            RestEingabeViewModel = CreateViewModel<MengenEingabeViewModel>();
            // The rest is entered in discrete steps and cannot go below 0.
            RestEingabeViewModel.SetAvailableMengenModes(MengenEingabeMode.Discrete);
            RestEingabeViewModel.MinMenge = 0m;
            IsActive = true;
        }

        public MengenEingabeViewModel RestEingabeViewModel { get; }
        public AuftragSubsetStockValue StockValue { get; }
        public ObservableRangeCollection<ArtikelSubsetMeasurementUnitViewModel> MeasurementUnits { get; private set; }
        public string Name { get; }
        public string RestTitle { get; }
        public string UnitTitle { get; }

        public decimal AuftragValue
        {
            get => _auftragValue;
            set
            {
                if (Set(ref _auftragValue, value))
                {
                    // The text is refreshed only when Set reports a change.
                    AuftragValueString = _mengeFormatter.FormatMenge(value);
                }
            }
        }

        public string AuftragValueString
        {
            get => _auftragValueString;
            private set => Set(ref _auftragValueString, value);
        }

        public ArtikelSubsetMeasurementUnitViewModel SelectedMeasurementUnit
        {
            get => _selectedMeasurementUnit;
            set
            {
                var previousValue = _selectedMeasurementUnit;
                if (Set(ref _selectedMeasurementUnit, value))
                {
                    // No conversion is done when either unit is null, because there is no factor
                    // pair to convert between.
                    if (value != null && previousValue != null)
                    {
                        ConvertValues(value.MeasurementUnit, previousValue.MeasurementUnit);
                    }
                }
            }
        }

        public bool IsActive
        {
            get => _isActive;
            set
            {
                if (Set(ref _isActive, value))
                {
                    RestEingabeViewModel.IsEnabled = value;
                }
            }
        }

        public bool IsFinished
        {
            get => _isFinished;
            set
            {
                Set(ref _isFinished, value);
                // Finishing a row also disables input and clears the rest, but unsetting it
                // restores neither.
                if (_isFinished)
                {
                    IsActive = false;
                    RestEingabeViewModel.Menge = 0m;
                }
            }
        }

        public void SetMeasurementUnits(ObservableRangeCollection<ArtikelSubsetMeasurementUnitViewModel> measurementUnits,
            ArtikelSubsetMeasurementUnitViewModel initialMeasurementUnit,
            decimal bestandValue)
        {
            MeasurementUnits = measurementUnits;
            // Assigns the field directly, so setting the initial unit runs no conversion.
            _selectedMeasurementUnit = initialMeasurementUnit;

            // Example: a stock value of 10 and an order value of 4 give a rest of 6, which is not
            // finished, while an order value of 10 gives 0, which is finished.
            var rest = bestandValue - StockValue.Value;
            RestEingabeViewModel.Menge = rest;
            IsFinished = rest.IsZero();
        }

        private void ConvertValues(ArtikelSubsetMeasurementUnit newUnit, ArtikelSubsetMeasurementUnit previousUnit)
        {
            // Example: going from a unit with factor 100 to one with factor 1 gives a factor of
            // 100, so 2.5 becomes 250.
            var factor = previousUnit.Factor / newUnit.Factor;
            AuftragValue = factor * AuftragValue;
            RestEingabeViewModel.Menge = factor * RestEingabeViewModel.Menge;
        }
    }
}
