/*
 * Lists print template sets grouped by set type and starts a print when one is picked.
 * AddViewModel adds one ObjectGroupViewModel header per type to the shared ViewModel list, then a
 * DruckVorlagenViewModel entry for each set; the entry's command stores the tapped entry as
 * SelectedViewModel. A selection fills the print request with the set type, an object key and the
 * set key, then refreshes it. A successful request produces a message built from the returned
 * printer names and copy counts.
 */
using CYLATRO.MobileApp.Shared.Core.ViewModel.Generic;
using CYLATRO.WMS.MobileApp.Model;
using CYLATRO.WMS.MobileApp.Model.Drucken;
using CYLATRO.WMS.MobileApp.Service.Requests;
using CYLATRO.WMS.MobileApp.ViewModel.Base.Workflows;
using System;
using System.Collections.Generic;
using System.Linq;

namespace CYLATRO.WMS.MobileApp.ViewModel.Base.Drucken;

public class DisplayDruckVorlagenViewModel : ExecuteSelectedViewModelPage<Vorlagenset, IExecuteDruckServiceRequest>
{
	public DisplayDruckVorlagenViewModel(IPageViewModelParams parameters, IExecuteDruckServiceRequest executeDruckServiceRequest) : base(parameters, executeDruckServiceRequest)
	{
		Title = LocalizationProvider.Localize("Drucken_Title");
		CancelButtonTitle = LocalizationProvider.Localize("Drucken_Cancel");
		ErrorText = LocalizationProvider.Localize("Drucken_Error");
	}

	/// <summary>
	/// Delegate zur Ermittlung des Anzuzeigendem Elements der Druckvorlage 
	/// </summary>
	public Func<VorlagensetTyp, KeyObject>? GetCurrentObjekt { get; set; }

	public override void AddViewModel(IEnumerable<Vorlagenset> models)
	{
		foreach (var vorlagenset in models)
		{
			// The header check scans the whole list, including items from earlier calls, so each
			// type gets one header. That header sits just before the first set of its type in
			// input order.
			if (ViewModel.FirstOrDefault(v => (v as ObjectGroupViewModel)?.Key == vorlagenset.VorlagensetTyp) == null)
			{
				// Überschrift für anzuzeigendes Element
				ViewModel.Add(CreateViewModel<ObjectGroupViewModel>(vorlagenset));
			}

			// Druckvorlage hinzufügen
			var vorlagensetViewModel = CreateViewModel<DruckVorlagenViewModel>(vorlagenset);

			vorlagensetViewModel.SelectItemCommand = CreateCommand((ob) =>
			{
				// The parameter is cast with as, so an argument of any other type leaves
				// SelectedViewModel null.
				SelectedViewModel = ob as DruckVorlagenViewModel;
			}, $"SelectDruckVorlage");
			ViewModel.Add(vorlagensetViewModel);
		}
	}

	protected override void OnSelectedViewModelChanged(PreviewModel<Vorlagenset> selectedModel)
	{
		ExecuteWorkflowEvent(selectedModel.DefinedModel);
	}

	protected override void ExecuteServiceRequest_OnSucceeded()
	{
		var Printresult = ExecuteServiceRequest.Result;

		var DruckerVorlage = "Nicht verwenden";

		// Example: Drucker1 "default", Kopien1 2 and Drucker2 "Nicht verwenden" give
		// Drucken_Success with the default-printer label and 2, followed by a dot. If Drucker1 is
		// the marker, Drucker2 is never read.
		if (Printresult.Drucker1 != DruckerVorlage)
		{
			SuccessText = LocalizationProvider.Localize("Drucken_Success", GetDruckername(Printresult.Drucker1), Printresult.Kopien1);

			if (Printresult.Drucker2 != DruckerVorlage)
			{
				SuccessText += LocalizationProvider.Localize("Drucken_2_Success", GetDruckername(Printresult.Drucker2), Printresult.Kopien2);
			}
			else
			{
				SuccessText += ".";
			}
		}
		else
		{
			SuccessText = LocalizationProvider.Localize("Drucken_Not_Implemented");
		}

		base.ExecuteServiceRequest_OnSucceeded();
	}

	private string GetDruckername(string drucker)
	{
		// An empty name maps to the template label and "default" maps to the default label. Any
		// other value, null included, is returned unchanged.
		if (drucker == string.Empty)
		{
			return LocalizationProvider.Localize("Drucken_Name_Vorlage");
		}
		else if (drucker == "default")
		{
			return LocalizationProvider.Localize("Drucken_Name_Default");
		}
		else
		{
			return drucker;
		}
	}

	private void ExecuteWorkflowEvent(Vorlagenset vorlagenset)
	{
		ExecuteServiceRequest.DruckVorlagensetTyp = vorlagenset.VorlagensetTyp;
		// The object key falls back to 0 when no delegate is set or it returns null. All three
		// fields are set before Refresh.
		ExecuteServiceRequest.ObjectKey = GetCurrentObjekt?.Invoke(vorlagenset.VorlagensetTyp)?.Key ?? 0;
		ExecuteServiceRequest.VorlagenSetKey = vorlagenset.Key;

		ExecuteServiceRequest.Refresh();
	}
}
