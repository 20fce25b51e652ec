/*
 * Backs the returns page where articles of an order are assigned to a Retoure position or have
 * such positions deleted. OnAppearing sets up the article input from the user's rights, subscribes
 * to row selection and reloads the list, and OnDisappearing unsubscribes and cancels the pending
 * requests. A finished entry passes through ArtikelEingabe_OnFinished, then ProofUebermenge, then
 * either SetArtikelAttribute with the selected row's Retoure and Grund or SelectRetoure and
 * SelectRetourePos, which may ask the user through action sheets. RetoureDomain holds the shared
 * state (Retoure, ArtikelInfo, Auftrag) that these steps read and overwrite.
 */
using CYLATRO.MobileApp.Shared.Core;
using CYLATRO.MobileApp.Shared.Core.Service.Requests;
using CYLATRO.MobileApp.Shared.Core.ViewModel.Base;
using CYLATRO.MobileApp.Shared.Core.ViewModel.Components;
using CYLATRO.WMS.MobileApp.Domain;
using CYLATRO.WMS.MobileApp.Domain.Retoure;
using CYLATRO.WMS.MobileApp.Model;
using CYLATRO.WMS.MobileApp.Model.Artikel;
using CYLATRO.WMS.MobileApp.Model.Auftrag;
using static CYLATRO.WMS.MobileApp.Model.Berechtigung;
using CYLATRO.WMS.MobileApp.Model.Retoure;
using CYLATRO.WMS.MobileApp.Model.WarenBuchung;
using CYLATRO.WMS.MobileApp.Service;
using CYLATRO.WMS.MobileApp.Service.Requests.Retoure;
using CYLATRO.WMS.MobileApp.ViewModel.Base;
using CYLATRO.WMS.MobileApp.ViewModel.Components;
using System;
using System.Collections.Generic;
using System.Linq;

namespace CYLATRO.WMS.MobileApp.ViewModel.Retoure
{
	/// <summary>
	/// Implements ILoadedArtikelContainer so the article input, once pointed at this instance in
	/// OnAppearing, resolves scanned numbers through FindArtikelInLoadedLists.
	/// </summary>
	public class SelectArtikelViewModel : Generic.SelectArtikelViewModel<ArtikelWithRetourenStatus, WarenBuchungArtikelInfoWithSeriennummer>, ILoadedArtikelContainer<ArtikelWithRetourenStatus>, IEditControlsViewModel
	{
		public SelectArtikelViewModel(IPageViewModelParams parameters, IRetoureDomain retoureDomain)
			: base(parameters, null, WorkflowObjectId.Auftrag)
		{
			RetoureDomain = retoureDomain ?? throw new ArgumentNullException(nameof(retoureDomain));
			Title = LocalizationProvider.Localize("Retoure_SelectArtikel_Title");
			// The list loads through the domain's GetAllArtikelFromAuftragServiceRequest, the same
			// request whose ArtikelList FindArtikelInLoadedLists searches.
			ArtikelListViewModel = CreateSubViewModel<ServiceListRequestExpandableListViewModel<ArtikelWithRetourenStatus, RetourenStatusInfo, ArtikelWithRetourenStatusViewModel, ArtikelRetourenStatusInfoViewModel, IGetAllArtikelFromAuftragServiceRequest>>(retoureDomain.GetAllArtikelFromAuftragServiceRequest);
			ArtikelEingabe.IsCommentVisible = false;
			// The command parameter reaches DeleteArtikel unchecked; anything other than an
			// ArtikelRetourenStatusInfoViewModel is ignored there.
			DeleteCommand = CreateCommand(DeleteArtikel, nameof(DeleteCommand));
		}
		public IRetoureDomain RetoureDomain { get; }
		public ServiceListRequestExpandableListViewModel<ArtikelWithRetourenStatus, RetourenStatusInfo, ArtikelWithRetourenStatusViewModel, ArtikelRetourenStatusInfoViewModel, IGetAllArtikelFromAuftragServiceRequest> ArtikelListViewModel
		{
			get;
			set;
		}
		public RelayCommand DeleteCommand { get; }
		private bool _isDeleteButtonVisible;
		public bool IsDeleteButtonVisible
		{
			get => _isDeleteButtonVisible;
			set => Set(ref _isDeleteButtonVisible, value);
		}
		protected override void OnAppearing(bool isPushed)
		{
			base.OnAppearing(isPushed);
			// The input stays hidden unless HasRight returns true for the edit rights.
			ArtikelEingabe.IsVisible = UserStateViewModel.UserState.HasRight(MobileRechtKey.RetoureBearbeiten, MobileRechtKey.PacktischRetoureBearbeiten);
			ArtikelEingabe.LoadedArtikelContainer = this;
			ArtikelEingabe.FindArtikelServiceRequest = RetoureDomain.GetAllArtikelFromAuftragByKeywordServiceRequest;
			// One delete-right check drives both the input's edit controls and the delete button.
			var deleteAvailable = UserStateViewModel.UserState.HasRight(MobileRechtKey.RetoureLoeschen, MobileRechtKey.PacktischRetoureLoeschen);
			ArtikelEingabe.AreEditControlsEnabled = deleteAvailable;
			IsDeleteButtonVisible = deleteAvailable;
			// Subscribed on every appearance and removed in OnDisappearing, so repeated
			// appearances do not stack handlers.
			ArtikelListViewModel.OnSelectedChildItemChanged += ArtikelListViewModel_OnSelectedItemChanged;
			ArtikelListViewModel.Refresh();
		}
		protected override void OnDisappearing(bool isPopped)
		{
			base.OnDisappearing(isPopped);
			ArtikelListViewModel.OnSelectedChildItemChanged -= ArtikelListViewModel_OnSelectedItemChanged;
			// Cancels an unfinished keyword search so it does not complete after the page is gone.
			ArtikelEingabe.FindArtikelServiceRequest.Cancel();
			ArtikelListViewModel.Cancel();
		}
		protected override void HandleBluetoothInputInMainThread(string input)
		{
			ArtikelEingabe.HandleBluetoothInput(input);
		}
		protected override KeyObject GetCurrentObjekt(WorkflowObjectId workflowObjectId)
		{
			// The constructor rejects a null domain, so the null-conditional only matters if this
			// runs during base construction.
			return RetoureDomain?.Auftrag;
		}
		protected override void ArtikelEingabe_OnFinished(WarenBuchungArtikel<ArtikelWithRetourenStatus, WarenBuchungArtikelInfoWithSeriennummer> buchungArtikel)
		{
			var artikel = buchungArtikel.Artikel;
			// Articles with IsTeilmengenArtikel are rejected with an error broadcast before any
			// quantity check.
			if (artikel.IsTeilmengenArtikel)
			{
				var message = "Retoure von Artikeln mit Teilmengen noch nicht möglich!";
				TextBroadcastService.Broadcast(TextBroadcastType.Error, message);
				return;
			}
			// Captured into a local, so clearing SelectedChildItem below does not change what the
			// deferred callback uses.
			var retourenStatusInfo = ArtikelListViewModel.SelectedChildItem?.RetourenStatusInfo;
			if (retourenStatusInfo == null)
			{
				// No row selected: the Retoure, and possibly the Grund, is chosen through
				// SelectRetoure.
				ProofUebermenge(buchungArtikel.ArtikelInfo, artikel, () =>
				{
					SelectRetoure(artikel);
				});
			}
			else
			{
				ProofUebermenge(buchungArtikel.ArtikelInfo, artikel, () =>
														{
															RetoureDomain.SetArtikelAttribute(artikel, retourenStatusInfo.Retoure, retourenStatusInfo.Grund);
														});
			}
			// Runs as soon as ProofUebermenge returns, which can be before the user answers an
			// alert or sheet it opened; ArtikelInfo is stored whether or not they confirm.
			ArtikelListViewModel.SelectedChildItem = null;
			RetoureDomain.ArtikelInfo = buchungArtikel.ArtikelInfo;
		}
		private void ProofUebermenge(WarenBuchungArtikelInfoWithSeriennummer artikelInfo, ArtikelWithRetourenStatus artikel, Action nextAction)
		{
			// Example: MengeAuftrag 5, MengeRetourniert 3, Stueckzahl 3 gives 5 < 6, so the alert
			// is shown and nextAction runs only as its accept action; Stueckzahl 2 gives 5 < 5,
			// false, so it runs at once.
			if (artikel.MengeAuftrag < artikel.MengeRetourniert + artikelInfo.Stueckzahl)
			{
				AlertService.DisplayAlert(LocalizationProvider.Localize("Retoure_SelectArtikel_Uebermenge_Titel"),
										LocalizationProvider.Localize("Retoure_SelectArtikel_Uebermenge_Message"),
										LocalizationProvider.Localize("Retoure_SelectArtikel_Uebermenge_Accept"),
										nextAction,
										LocalizationProvider.Localize("Retoure_SelectArtikel_Uebermenge_Cancel"));
			}
			else
			{
				nextAction?.Invoke();
			}
		}
		private void SelectRetoure(ArtikelWithRetourenStatus artikel)
		{
			// An already chosen Retoure wins; otherwise the order's existing Retouren are offered,
			// and with none a new assignment is made with null Retoure and Grund.
			var retoure = RetoureDomain.Retoure;
			var retoures = RetoureDomain.Auftrag.Children;
			if (retoure == null)
			{
				if (retoures.Count > 0)
				{
					var actionCancel = new ActionSheetButton(LocalizationProvider.Localize("Retoure_SelectArtikel_SelectRetoureAction_Cancel"));
					var actionCreate = new ActionSheetButton(LocalizationProvider.Localize("Retoure_SelectArtikel_SelectRetoureAction_Edit"), () =>
					{
						RetoureDomain.SetArtikelAttribute(artikel, null, null);
					});
					// One button per existing Retoure, labelled with its RetourenNr.
					var actionsNeue = retoures.Select(r => new ActionSheetButton(LocalizationProvider.Localize("Retoure_SelectArtikel_SelectRetoureAction_Additional", r.RetourenNr), () =>
					{
						SelectRetourePos(artikel, r);
					})).ToArray();
					ActionSheetService.DisplayActionSheet(LocalizationProvider.Localize("Retoure_SelectArtikel_SelectRetoureAction_Title"),
															actionCancel,
															actionCreate,
															actionsNeue);
				}
				else
				{
					RetoureDomain.SetArtikelAttribute(artikel, null, null);
				}
			}
			else
			{
				SelectRetourePos(artikel, retoure);
			}
		}
		private void SelectRetourePos(ArtikelWithRetourenStatus artikel, Model.Auftrag.Retoure retoure)
		{
			// Set before any choice, so the domain keeps this Retoure even if the user cancels the
			// following sheet.
			RetoureDomain.Retoure = retoure;
			// Only positions of this Retoure in status Angelegt count as candidates for reusing a
			// Grund.
			var retourePosStatusInfo = artikel.Children.Where(r => r.Retoure.Key == retoure.Key && r.RetourenPosStatus == RetourenStatusTyp.Angelegt).ToList();
			// Two or more candidates open a sheet; exactly one supplies its Grund directly; none
			// passes a null Grund.
			if (retourePosStatusInfo.Count > 1)
			{
				var actionCancel = new ActionSheetButton(LocalizationProvider.Localize("Retoure_SelectArtikel_SelectGrundAction_Cancel"));
				var actionCreate = new ActionSheetButton(LocalizationProvider.Localize("Retoure_SelectArtikel_SelectGrundAction_Edit"), () =>
				{
					RetoureDomain.SetArtikelAttribute(artikel, retoure, null);
				});
				// Grouping by Grund gives one button per distinct reason, even when several
				// positions share it.
				var actionsNeue = retourePosStatusInfo.GroupBy(r => r.Grund).Select(g => new ActionSheetButton(LocalizationProvider.Localize("Retoure_SelectArtikel_SelectGrundAction_Additional", g.Key.Name), () =>
				{
					RetoureDomain.SetArtikelAttribute(artikel, retoure, g.Key);
				})).ToArray();
				ActionSheetService.DisplayActionSheet(LocalizationProvider.Localize("Retoure_SelectArtikel_SelectGrundAction_Title"),
														actionCancel,
														actionCreate,
														actionsNeue);
			}
			else
			{
				RetoureDomain.SetArtikelAttribute(artikel, retoure, retourePosStatusInfo.FirstOrDefault()?.Grund);
			}
		}
		private void ArtikelListViewModel_OnSelectedItemChanged(ArtikelRetourenStatusInfoViewModel artikelViewModel)
		{
			// Finds the parent article whose children contain the selected position; a cleared or
			// unmatched selection returns early.
			var articleItem = ArtikelListViewModel.Items.FirstOrDefault(r => r.Artikel.Children.Any(i => i.Equals(artikelViewModel?.Model)));
			if (articleItem == null)
			{
				return;
			}
			var buchungsArtikel = new WarenBuchungArtikel<ArtikelWithRetourenStatus, WarenBuchungArtikelInfoWithSeriennummer>(articleItem.Artikel);
			// Quantity is skipped here and then set from the position's MengeAktuell.
			ArtikelEingabe.SetValuesFromBuchungArtikel(buchungsArtikel, setMenge: false);
			ArtikelEingabe.AdjustMengeAccordingToMode(artikelViewModel.RetourenStatusInfo.MengeAktuell, 0, true);
		}
		private void DeleteArtikel(object obj)
		{
			if (obj is ArtikelRetourenStatusInfoViewModel viewModel)
			{
				if (!UserStateViewModel.UserState.HasRight(MobileRechtKey.RetoureLoeschen, MobileRechtKey.PacktischRetoureLoeschen))
				{
					TextBroadcastService.Broadcast(TextBroadcastType.Error, LocalizationProvider.Localize("Retoure_SelectArtikel_NoRechtDeleteRetoure"));
					return;
				}
				var retourenPos = viewModel.RetourenStatusInfo;
				var retourePosKey = retourenPos.Key;
				// A position with Key 0 is ignored.
				if (retourePosKey == 0)
				{
					return;
				}
				RetoureDomain.Retoure = retourenPos.Retoure;
				// Counts positions of the same Retoure over all filtered articles; e.g. two
				// articles each holding one position of it give 2, so the position is deleted
				// without asking.
				if (ArtikelListViewModel.FilteredItems.Sum(a => a.Artikel.Children.Count(r => r.Retoure.Key == retourenPos.Retoure.Key)) <= 1)
				{
					// An Eingetroffen position, for a user who may set statuses, gets a choice
					// between resetting the Retoure status and deleting; everyone else gets a
					// confirm alert whose second button deletes.
					if (retourenPos.RetourenPosStatus == RetourenStatusTyp.Eingetroffen && UserStateViewModel.UserState.HasRight(MobileRechtKey.RetoureStatusSetzen, MobileRechtKey.PacktischRetoureStatusSetzen))
					{
						ActionSheetService.DisplayActionSheet(LocalizationProvider.Localize("Retoure_SelectArtikel_DeleteRetoureAction_Title"),
																new ActionSheetButton(LocalizationProvider.Localize("Retoure_SelectArtikel_DeleteRetoureAction_Cancel")),
																null,
																new ActionSheetButton(LocalizationProvider.Localize("Retoure_SelectArtikel_DeleteRetoureAction_Status"), () =>
						{
							ResetRetoureStatus(retourenPos.Retoure.Key);
						}),
																new ActionSheetButton(LocalizationProvider.Localize("Retoure_SelectArtikel_DeleteRetoureAction_Delete"), () =>
						{
							DeleteRetourePos(retourePosKey);
						}));
					}
					else
					{
						AlertService.DisplayAlert(LocalizationProvider.Localize("Retoure_SelectArtikel_DeleteRetoureAlert_Title"),
													LocalizationProvider.Localize("Retoure_SelectArtikel_DeleteRetoureAlert_Description"),
													LocalizationProvider.Localize("Retoure_SelectArtikel_DeleteRetoureAlert_Cancel"),
													acceptAction: null,
													LocalizationProvider.Localize("Retoure_SelectArtikel_DeleteRetoureAlert_Delete"),
						() =>
						{
							DeleteRetourePos(retourePosKey);
						});
					}
				}
				else
				{
					DeleteRetourePos(retourePosKey);
				}
			}
		}
		/// <summary>
		/// Both this and ResetRetoureStatus clear the input and the selection afterwards, so no
		/// stale position stays bound to the input.
		/// </summary>
		private void DeleteRetourePos(int retourePosKey)
		{
			RetoureDomain.DeleteRetourePos(retourePosKey);
			ArtikelEingabe.Reset();
			ArtikelListViewModel.SelectedChildItem = null;
		}
		private void ResetRetoureStatus(int retoureKey)
		{
			RetoureDomain.ResetRetoureStatus(retoureKey);
			ArtikelEingabe.Reset();
			ArtikelListViewModel.SelectedChildItem = null;
		}
		public List<ArtikelWithRetourenStatus> FindArtikelInLoadedLists(string artikelNummer)
		{
			// Always returns a new list, empty when the number is null or the article list is not
			// loaded yet.
			var result = new List<ArtikelWithRetourenStatus>();
			if (artikelNummer == null)
			{
				return result;
			}
			var matchingArtikel = RetoureDomain.GetAllArtikelFromAuftragServiceRequest.ArtikelList?.Where(WMS.MobileApp.Model.Artikel.Artikel.MatchArtikel<ArtikelWithRetourenStatus>(artikelNummer));
			if (matchingArtikel == null)
			{
				return result;
			}
			foreach (var item in matchingArtikel)
			{
				// Keeps the first article per Key, dropping duplicates that match more than once;
				// the check scans the result each time.
				if (!result.Any(a => a.Key == item.Key))
				{
					result.Add(item);
				}
			}
			return result;
		}
	}
}
