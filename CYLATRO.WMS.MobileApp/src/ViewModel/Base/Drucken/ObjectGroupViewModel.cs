/*
 * Header item for one template set type. Key holds the type that DisplayDruckVorlagenViewModel
 * compares to avoid duplicate headers, and the title is the formatter's text for that type. Title,
 * Details and SelectItemCommand all return null, so the header offers no action.
 */
using CYLATRO.MobileApp.Shared.Core.ViewModel.Base;
using CYLATRO.MobileApp.Shared.Core.ViewModel.Base.Formatter;
using CYLATRO.WMS.MobileApp.Model;
using CYLATRO.WMS.MobileApp.Model.Drucken;
using CYLATRO.WMS.MobileApp.ViewModel.Base.Workflows;
using System;

namespace CYLATRO.WMS.MobileApp.ViewModel.Base.Drucken;

public class ObjectGroupViewModel : BaseViewModel, IExecuteViewModel
{
	#region constructor

	public ObjectGroupViewModel(IBaseViewModelParams parameters, IDruckVorlagenTypObjectFormatter druckVorlagenTypFormatter, Vorlagenset model) : base(parameters)
	{
		if (druckVorlagenTypFormatter == null) throw new ArgumentNullException(nameof(druckVorlagenTypFormatter));

		Key = model.VorlagensetTyp;

		ObjectGroupTitle = druckVorlagenTypFormatter.FormatEnum(model.VorlagensetTyp);
	}

	#endregion constructor

	#region properties

	public VorlagensetTyp Key { get; }

	public string? ObjectGroupTitle { get; }

	#endregion properties

	#region IExecuteViewModel

	public string? Title => null;

	public string? Details => null;

	/// <summary>
	/// null! only silences the nullable warning; the property still returns null at run time.
	/// </summary>
	public RelayCommand SelectItemCommand => null!;

	#endregion IExecuteViewModel
}
