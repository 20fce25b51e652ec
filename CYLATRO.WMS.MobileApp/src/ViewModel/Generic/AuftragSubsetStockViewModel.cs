/*
 * Lists order subset values, giving each row the shared unit collection and the matching
 * in-progress stock value. SetMeasurementUnits must be called before results are turned into rows,
 * because AddViewModelsForResultItem reads the fields it fills.
 */
using System.Collections.Generic;
using System.Linq;
using CYLATRO.MobileApp.Shared.Core.Model;
using CYLATRO.WMS.MobileApp.Model.Artikel;
using CYLATRO.WMS.MobileApp.Service.Requests.Teilmengen;
using CYLATRO.WMS.MobileApp.ViewModel.Base;
using CYLATRO.WMS.MobileApp.ViewModel.Components;

namespace CYLATRO.WMS.MobileApp.ViewModel.Generic
{
    public class AuftragSubsetStockViewModel : ServiceListRequestListViewModel<AuftragSubsetStockValue, AuftragSubsetStockValueItemViewModel, IGetTeilmengeFromAuftragServiceRequest>
    {
        private ObservableRangeCollection<ArtikelSubsetMeasurementUnitViewModel> _measurementUnits;
        private ArtikelSubsetMeasurementUnitViewModel _initialMeasurementUnit;
        private List<ArtikelSubsetValue> _bestandValues;

        public AuftragSubsetStockViewModel(IBaseViewModelParams parameters, IGetTeilmengeFromAuftragServiceRequest auftragServiceRequest) : base(parameters, auftragServiceRequest)
        {
        }

        public void SetMeasurementUnits(ArtikelSubsetStock bestand, List<ArtikelSubsetValue> subsetDimensionInProgress)
        {
            // Holds the values, per dimension, that each row's rest is computed from.
            _bestandValues = subsetDimensionInProgress;
            _measurementUnits = new ObservableRangeCollection<ArtikelSubsetMeasurementUnitViewModel>(
                bestand.MeasurementUnits.Select(CreateViewModel<ArtikelSubsetMeasurementUnitViewModel>));
            _initialMeasurementUnit = _measurementUnits.FirstOrDefault(u => u.MeasurementUnit.Key == bestand.MeasurementUnitKey);
        }

        protected override void AddViewModelsForResultItem(AuftragSubsetStockValue model, List<AuftragSubsetStockValueItemViewModel> viewModels)
        {
            var viewModel = CreateViewModel<AuftragSubsetStockValueItemViewModel>(model);
            // If no value matches the dimension, 0 is used, so an order value of 4 yields a rest
            // of -4.
            var bestandValue = (_bestandValues.FirstOrDefault(b => b.DimensionKey == model.DimensionKey)?.Value ?? 0m);
            viewModel.SetMeasurementUnits(_measurementUnits, _initialMeasurementUnit, bestandValue);
            viewModels.Add(viewModel);
        }
    }
}
