/*
 * Loads an article subset position definition through the service request and turns each ground
 * value into an input row. All rows share one list of unit view models and start on the unit whose
 * key matches the definition's unit key. Values entered earlier are restored per dimension key,
 * and any row's quantity change is forwarded as OnItemMengeChanged. GenerateSubsetValues reads the
 * filtered rows back into ArtikelSubsetValue records. When the page disappears, the pending
 * request is cancelled.
 */
using CYLATRO.MobileApp.Shared.Core.Model;
using CYLATRO.MobileApp.Shared.Core.ViewModel.Generic;
using CYLATRO.WMS.MobileApp.Model.Artikel;
using CYLATRO.WMS.MobileApp.Service.Requests.Teilmengen;
using CYLATRO.WMS.MobileApp.ViewModel.Base;
using CYLATRO.WMS.MobileApp.ViewModel.Components;
using System.Collections.Generic;
using System.Linq;

namespace CYLATRO.WMS.MobileApp.ViewModel.Generic
{
	public class ArtikelSubsetPositionDefinitionViewModel :
		ServiceObjectRequestListViewModel<ArtikelSubsetPositionDefinition, ArtikelSubsetGroundValueItemViewModel>
	{

		public IGetTeilmengenDefinitionServiceRequest DefinitionServiceRequest { get; }

		/// <summary>
		/// Read when items are created, to restore earlier entries matched by DimensionKey; null
		/// means nothing is restored.
		/// </summary>
		public List<ArtikelSubsetValue> SelectedSubsetValues { get; set; }

		public event System.Action OnItemMengeChanged;

		public ArtikelSubsetPositionDefinitionViewModel(
			IBaseViewModelParams parameters,
			IGetTeilmengenDefinitionServiceRequest definitionServiceRequest) : base(parameters, definitionServiceRequest)
		{
			DefinitionServiceRequest = definitionServiceRequest ?? throw new System.ArgumentNullException(nameof(definitionServiceRequest));
		}

		public override void OnDisappearing()
		{
			base.OnDisappearing();
			
			DefinitionServiceRequest.Cancel();
		}

		public List<ArtikelSubsetValue> GenerateSubsetValues()
		{
			// Only FilteredItems are read, so rows that are filtered out are not included. Each
			// row needs a selected unit here, because its key is read without a null check.
			return FilteredItems.Select(
				(vm) => new ArtikelSubsetValue()
				{
					DimensionKey = vm.GroundValue.DimensionKey,
					Value = vm.MengenEingabeViewModel.Menge,
					MeasurementUnitKey = vm.SelectedMeasurementUnit.MeasurementUnit.Key
				}
			).ToList();
		}

		protected override void OnItemsAdded(IEnumerable<ArtikelSubsetGroundValueItemViewModel> items)
		{
			// The sequence is turned into an array once, so the base call and the loop both use
			// the same items.
			var itemVMs = items as ArtikelSubsetGroundValueItemViewModel[] ?? items.ToArray();
			base.OnItemsAdded(itemVMs);

			foreach (var itemVM in itemVMs)
			{
				// Paired with the unsubscribe in OnItemsWillBeRemoved, so removed rows stop
				// raising OnItemMengeChanged.
				itemVM.MengenEingabeViewModel.OnMengeChanged += Item_OnMengeChanged;
			}
		}

		protected override void OnItemsWillBeRemoved(IEnumerable<ArtikelSubsetGroundValueItemViewModel> items)
		{
			var itemVMs = items as ArtikelSubsetGroundValueItemViewModel[] ?? items.ToArray();
			base.OnItemsWillBeRemoved(itemVMs);
			

			foreach (var itemVM in itemVMs)
			{
				itemVM.MengenEingabeViewModel.OnMengeChanged -= Item_OnMengeChanged;
			}
		}

		protected override List<ArtikelSubsetGroundValueItemViewModel> CreateItems(ArtikelSubsetPositionDefinition objectResult)
		{
			var itemVMs = new List<ArtikelSubsetGroundValueItemViewModel>();

			var definition = objectResult;
			// A null result gives an empty row list.
			if (definition == null)
				return itemVMs;

			// One collection is built and handed to every row, so all rows share the same unit
			// view model instances.
			var measurementUnits = new ObservableRangeCollection<ArtikelSubsetMeasurementUnitViewModel>(
					definition.MeasurementUnits.Select(CreateViewModel<ArtikelSubsetMeasurementUnitViewModel>));

			// This is null when no unit key matches; the rows then start without a unit, and their
			// first selection does no conversion.
			var initialMeasurementUnit = measurementUnits.FirstOrDefault((u) => u.MeasurementUnit.Key == definition.MeasurementUnitKey);
			foreach (var groundValue in definition.GroundValues)
			{
				var itemVM = CreateViewModel<ArtikelSubsetGroundValueItemViewModel>(groundValue);
				itemVM.SetMeasurementUnits(measurementUnits, initialMeasurementUnit);
				// Only the first stored value for a dimension key is used. If its unit key matches
				// no unit, null is selected and nothing is converted.
				var selectedSubsetValue = SelectedSubsetValues?.FirstOrDefault((s) => s.DimensionKey == groundValue.DimensionKey);
				if (selectedSubsetValue != null)
				{
					// The stored unit is chosen first, which converts the ground value and its
					// limits; the stored value, already in that unit, is then set unconverted.
					itemVM.SelectedMeasurementUnit = measurementUnits.FirstOrDefault((u) => u.MeasurementUnit.Key == selectedSubsetValue.MeasurementUnitKey);
					itemVM.MengenEingabeViewModel.Menge = selectedSubsetValue.Value;
				}
				itemVMs.Add(itemVM);
			}

			return itemVMs;
		}

		void Item_OnMengeChanged(decimal menge)
		{
			// The new quantity itself is not passed on, so subscribers read the rows again, for
			// example through GenerateSubsetValues.
			OnItemMengeChanged?.Invoke();
		}

	}
}
