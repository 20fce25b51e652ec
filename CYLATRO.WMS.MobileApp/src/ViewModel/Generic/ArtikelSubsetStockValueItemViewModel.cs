/*
 * Holds the input for one stock value of an article subset. Rest is the stock value minus a count
 * times the entered quantity, and the quantity formatter turns it into FormattedRest. Changing the
 * measurement unit rescales the stock value, the rest and the entered quantity by the ratio of the
 * unit factors. IsActive enables or disables the quantity input.
 */
using CYLATRO.MobileApp.Shared.Core.Localization;
using CYLATRO.MobileApp.Shared.Core.Model;
using CYLATRO.WMS.MobileApp.Model.Artikel;
using CYLATRO.WMS.MobileApp.ViewModel.Base;
using CYLATRO.WMS.MobileApp.ViewModel.Components;
using System;

namespace CYLATRO.WMS.MobileApp.ViewModel.Generic
{
	public class ArtikelSubsetStockValueItemViewModel : BaseViewModel
	{
		private readonly IMengeFormatter _mengeFormatter;
		private ArtikelSubsetMeasurementUnitViewModel _selectedMeasurementUnit;
		private ArtikelSubsetMeasurementUnitViewModel _initialMeasurementUnit;
		
		private string _formattedRest;

		/// <summary>
		/// This is the stock value in the currently selected unit; unit conversion changes it.
		/// </summary>
		private decimal _value;
		private decimal _rest;
		private bool _isActive = true;

		public MengenEingabeViewModel MengenEingabeViewModel { get; }

		public ArtikelSubsetStockValue StockValue { get; }
		
		public ObservableRangeCollection<ArtikelSubsetMeasurementUnitViewModel> MeasurementUnits { get; private set; }

		public string Name { get; }
		
		public string RestTitle { get; }

		public string UnitTitle { get; }

		public decimal Rest
		{
			get => _rest;
			set
			{
				// FormattedRest is rebuilt only when Rest actually changes.
				if (Set(ref _rest, value))
				{
					FormattedRest = _mengeFormatter.FormatMenge(value);
				}
			}
		}

		public string FormattedRest
		{
			get => _formattedRest;
			private set => Set(ref _formattedRest, value);
		}

		public ArtikelSubsetMeasurementUnitViewModel SelectedMeasurementUnit
		{
			get => _selectedMeasurementUnit;
			set
			{
				var previousUnit = _selectedMeasurementUnit;
				if (Set(ref _selectedMeasurementUnit, value) && value != null && previousUnit != null)
				{
					ConvertValues(value.MeasurementUnit, previousUnit.MeasurementUnit);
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
					MengenEingabeViewModel.IsEnabled = value;
				}
			}
		}

		public ArtikelSubsetStockValueItemViewModel(
			IBaseViewModelParams parameters,
			ArtikelSubsetStockValue stockValue,
			IMengeFormatter mengeFormatter) : base(parameters)
		{
			_mengeFormatter = mengeFormatter ?? throw new ArgumentNullException(nameof(mengeFormatter));
			StockValue = stockValue ?? throw new ArgumentNullException(nameof(stockValue));
			_value = stockValue.Value;
			RestTitle = LocalizationProvider.Localize("TeilmengenZuschnitt_Rest_Title");
			UnitTitle = LocalizationProvider.Localize("TeilmengenZuschnitt_Unit_Title");
			Name = stockValue.DisplayName;

			MengenEingabeViewModel = CreateViewModel<MengenEingabeViewModel>();
			MengenEingabeViewModel.SetAvailableMengenModes(MengenEingabeMode.Anzahl);
			// The input starts at 0 with a minimum of 0, so the first call below gives Rest equal
			// to the full stock value.
			MengenEingabeViewModel.MinMenge = 0m;
			MengenEingabeViewModel.Menge = 0m;
			UpdateRestWithAnzahl(1.0m);
		}

		public bool HasInputValue()
		{
			// Only a positive quantity counts as input; 0 counts as none.
			return MengenEingabeViewModel.Menge > 0.0m;
		}

		public void SetMeasurementUnits(ObservableRangeCollection<ArtikelSubsetMeasurementUnitViewModel> measurementUnits, ArtikelSubsetMeasurementUnitViewModel initialMeasurementUnit)
		{
			MeasurementUnits = measurementUnits;
			_initialMeasurementUnit = initialMeasurementUnit;
			// Set straight on the field, skipping the setter, so nothing is converted.
			_selectedMeasurementUnit = initialMeasurementUnit;
		}

		public void UpdateRestWithAnzahl(decimal anzahl)
		{
			// Example: stock 10, count 3 and quantity 2.5 give 10 - 3 * 2.5 = 2.5. Nothing here
			// stops the result from going negative.
			Rest = _value - anzahl * MengenEingabeViewModel.Menge;
		}
		
		private void ConvertValues(ArtikelSubsetMeasurementUnit newUnit, ArtikelSubsetMeasurementUnit previousUnit)
		{
			// Example: going from factor 1000 to factor 1 gives a ratio of 1000, so a stock of 2.5
			// becomes 2500, and the rest and the quantity scale the same way.
			var units = previousUnit.Factor / newUnit.Factor;
			_value = units * _value;
			Rest = units * Rest;
			MengenEingabeViewModel.Menge = units * MengenEingabeViewModel.Menge;
		}
	}
}
