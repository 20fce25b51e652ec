/*
 * List entry for one template set. It shows the set's name as details with no title and carries
 * the SelectItemCommand that DisplayDruckVorlagenViewModel assigns after creating it.
 */
using CYLATRO.MobileApp.Shared.Core.ViewModel.Base;
using CYLATRO.MobileApp.Shared.Core.ViewModel.Generic;
using CYLATRO.WMS.MobileApp.Model.Drucken;
using CYLATRO.WMS.MobileApp.ViewModel.Base.Workflows;

namespace CYLATRO.WMS.MobileApp.ViewModel.Base.Drucken;

public class DruckVorlagenViewModel : PreviewModel<Vorlagenset>, IExecuteViewModel
{
	#region constructor

	public DruckVorlagenViewModel(IBaseViewModelParams parameters, Vorlagenset model) : base(parameters, model)
	{
	}

	#endregion  constructor

	#region properties

	public RelayCommand SelectItemCommand { get; set; }

	/// <summary>
	/// Always null here; only ObjectGroupViewModel items carry a group title.
	/// </summary>
	public string? ObjectGroupTitle => null;

	#endregion properties

	#region methods

	protected override string GetDetails() => DefinedModel.Name;

	protected override string GetTitle() => null;

	#endregion methods
}
