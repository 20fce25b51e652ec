/*
 * Holds the quantity input for one ground value of an article subset. The input starts at the
 * ground value with its minimum, and uses that value as its maximum unless the ground value may be
 * extended. After SetMeasurementUnits supplies the shared unit list and the starting unit,
 * choosing another unit rescales the quantity and both limits by the ratio of the unit factors.
 * The amount therefore stays the same, only expressed in the new unit.
 */
using CYLATRO.MobileApp.Shared.Core.Model;
using CYLATRO.WMS.MobileApp.Model.Artikel;
using CYLATRO.WMS.MobileApp.ViewModel.Base;
using CYLATRO.WMS.MobileApp.ViewModel.Components;
using System;

namespace CYLATRO.WMS.MobileApp.ViewModel.Generic
{
	public class ArtikelSubsetGroundValueItemViewModel : BaseViewModel
	{
		private ArtikelSubsetMeasurementUnitViewModel _selectedMeasurementUnit;
		private ArtikelSubsetMeasurementUnitViewModel _initialMeasurementUnit;

		public MengenEingabeViewModel MengenEingabeViewModel { get; }

		public ArtikelSubsetGroundValue GroundValue { get; }

		public ObservableRangeCollection<ArtikelSubsetMeasurementUnitViewModel> MeasurementUnits { get; private set; }

		public string Name { get; }

		public string UnitTitle { get; }

		public ArtikelSubsetMeasurementUnitViewModel SelectedMeasurementUnit
		{
			get => _selectedMeasurementUnit;
			set
			{
				var previousUnit = _selectedMeasurementUnit;
				// Values are converted only on a real change between two non-null units; the first
				// selection coming from null only stores the unit.
				if (Set(ref _selectedMeasurementUnit, value) && value != null && previousUnit != null)
				{
					ConvertValues(value.MeasurementUnit, previousUnit.MeasurementUnit);
				}
			}
		}

		public ArtikelSubsetGroundValueItemViewModel(IBaseViewModelParams parameters, ArtikelSubsetGroundValue groundValue) : base(parameters)
		{
			GroundValue = groundValue ?? throw new ArgumentNullException(nameof(groundValue));
			Name = groundValue.DisplayName;
			UnitTitle = LocalizationProvider.Localize("TeilmengenEingabe_Unit_Title");
			MengenEingabeViewModel = CreateViewModel<MengenEingabeViewModel>();
			// Only the count mode is offered for this input.
			MengenEingabeViewModel.SetAvailableMengenModes(MengenEingabeMode.Anzahl);
			SetValuesFromGroundValue();
		}

		public void SetMeasurementUnits(ObservableRangeCollection<ArtikelSubsetMeasurementUnitViewModel> measurementUnits, ArtikelSubsetMeasurementUnitViewModel initialMeasurementUnit)
		{
			MeasurementUnits = measurementUnits;
			_initialMeasurementUnit = initialMeasurementUnit;
			// Written straight to the backing field, skipping the setter, so no conversion runs
			// and no change notification is raised.
			_selectedMeasurementUnit = initialMeasurementUnit;
		}

		private void ConvertValues(ArtikelSubsetMeasurementUnit newUnit, ArtikelSubsetMeasurementUnit previousUnit)
		{
			// Example: 2 in a unit with factor 1000 becomes 1000 * 2 / 1 = 2000 in a unit with
			// factor 1; the limits use the same formula.
			var value = previousUnit.Factor * MengenEingabeViewModel.Menge / newUnit.Factor;
			decimal? minValue = null;
			decimal? maxValue = null;

			if (MengenEingabeViewModel.MinMenge.HasValue)
			{
				minValue = previousUnit.Factor * MengenEingabeViewModel.MinMenge.Value / newUnit.Factor;
			}
			if (MengenEingabeViewModel.MaxMenge.HasValue)
			{
				maxValue = previousUnit.Factor * MengenEingabeViewModel.MaxMenge.Value / newUnit.Factor;
			}

			SetValues(value, minValue, maxValue);
		}

		private void SetValuesFromGroundValue()
		{
			decimal? maxValue = null;
			if (!GroundValue.CanBeExtend)
			{
				// With disabled max menge, the user should be able to enter a restmenge for this ground value, not 2*x
				maxValue = GroundValue.GroundValue;
			}
			
			SetValues(GroundValue.GroundValue, GroundValue.MinValue, maxValue);
		}

		private void SetValues(decimal value, decimal? minValue, decimal? maxValue)
		{
			// The limits are written before Menge, so when Menge is set the input already holds
			// the range that belongs to the same unit.
			MengenEingabeViewModel.MinMenge = minValue;
			MengenEingabeViewModel.MaxMenge = maxValue;
			MengenEingabeViewModel.Menge = value;
		}
	}
}
