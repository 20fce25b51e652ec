/*
 * Wraps one subset measurement unit for selection and uses the unit's name as its starting title;
 * a null unit throws ArgumentNullException.
 */
using CYLATRO.WMS.MobileApp.Model.Artikel;
using CYLATRO.WMS.MobileApp.ViewModel.Base;

namespace CYLATRO.WMS.MobileApp.ViewModel.Generic
{
	public class ArtikelSubsetMeasurementUnitViewModel : BaseViewModel
	{
		public ArtikelSubsetMeasurementUnit MeasurementUnit { get; }

		public string Title { get; set; }

		public ArtikelSubsetMeasurementUnitViewModel(IBaseViewModelParams parameters, ArtikelSubsetMeasurementUnit measurementUnit) : base(parameters)
		{
			MeasurementUnit = measurementUnit ?? throw new System.ArgumentNullException(nameof(measurementUnit));
			Title = measurementUnit.Name;
		}
	}
}
