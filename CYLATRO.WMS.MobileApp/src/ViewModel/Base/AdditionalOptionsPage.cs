/*
 * Shows two commands on a page, one opening a popup of print template sets and one opening a popup
 * of workflows, and enables each only when the page has positive keys for it and the shared
 * additional-options request returned matching entries. On appearing, the constructor's keys go
 * through SetObjectKeys, which writes them into GetAdditionalOptionsServiceRequest. Handlers are
 * then attached, and the flags are computed from the existing result or from a refresh. Success
 * and failure both recompute availability and raise property and can-execute notifications.
 * Derived pages override GetCurrentObjekt to supply the object the popups act on.
 */
using CYLATRO.MobileApp.Shared.Core.Service.Requests;
using CYLATRO.MobileApp.Shared.Core.ViewModel.Base;
using CYLATRO.WMS.MobileApp.Model;
using static CYLATRO.WMS.MobileApp.Model.Berechtigung;
using CYLATRO.WMS.MobileApp.Model.Drucken;
using CYLATRO.WMS.MobileApp.ViewModel.Base.Drucken;
using CYLATRO.WMS.MobileApp.ViewModel.Base.Workflows;
using System;
using System.Linq;

namespace CYLATRO.WMS.MobileApp.ViewModel.Base
{
    public abstract class AdditionalOptionsPage : PageViewModel
    {
        /// <summary>
        /// Kept from the constructor and passed to SetObjectKeys on every appearance, so keys set
        /// directly through SetObjectKeys are replaced when the page reappears.
        /// </summary>
        private readonly VorlagensetTyp[] _druckVorlagensetTyps;
        private readonly WorkflowObjectId[] _workflowObjectIds;

        /// <summary>
        /// Availability flags come from the request result, page flags from whether any positive
        /// key was given, and a command is visible only when both of its flags are true.
        /// </summary>
        private bool _areDruckVorlagenAvailable;
        private bool _areWorkflowsAvailable;
        private bool _isDruckenPage;
        private bool _isWorkflowPage;

        /// <summary>
        /// With no trailing arguments the params array is empty, which SetObjectKeys treats as not
        /// a workflow page.
        /// </summary>
        protected AdditionalOptionsPage(IPageViewModelParams parameters,
            VorlagensetTyp[] druckVorlagensetTyp = null,
            params WorkflowObjectId[] mode)
            : base(parameters)
        {
            // The can-execute predicates read the visibility properties, so every place that
            // changes a flag also calls OnCanExecuteChanged.
            OpenDruckVorlagenCommand =
                CreateCommand(OpenDruckVorlagen, () => IsOpenDruckVorlagenVisible,
                    "OpenDruckVorlagenCommand");
            OpenWorkflowsCommand = CreateCommand(OpenWorkflows, () => IsOpenWorkflowsVisible,
                "OpenWorkflowsCommand");

            _druckVorlagensetTyps = druckVorlagensetTyp;
            _workflowObjectIds = mode;
        }

        public RelayCommand OpenDruckVorlagenCommand { get; set; }
        public RelayCommand OpenWorkflowsCommand { get; set; }

        public bool IsOpenDruckVorlagenVisible => _isDruckenPage && _areDruckVorlagenAvailable;

        /// <summary>
        /// The workflows command additionally depends on UserState.HasRight for the manual workflow
        /// keys, evaluated each time the property is read.
        /// </summary>
        public bool IsOpenWorkflowsVisible => _isWorkflowPage
                                              && _areWorkflowsAvailable
                                              && UserStateViewModel.UserState.HasRight(
                                                  MobileRechtKey.ManuelleWorkflows,
                                                  MobileRechtKey.PacktischManuelleWorkflows);

        public void OpenDruckVorlagen()
        {
            // If the navigation service reports this popup is about to be displayed, nothing is
            // created or shown.
            if (PopupNavigationService.IsAboutToDisplayPopup<DisplayDruckVorlagenViewModel>(
                    "DisplayDruckVorlagenPage"))
            {
                return;
            }

            var model = ViewModelFactory.CreateViewModel<DisplayDruckVorlagenViewModel>(null);

            // Reached through the command, Result is set because visibility requires
            // DruckVorlagenSets to be non-empty.
            model.AddViewModel(GetAdditionalOptionsServiceRequest.Result.DruckVorlagenSets);

            // The popup calls back here for the object to act on; the base overloads return null.
            model.GetCurrentObjekt += GetCurrentObjekt;

            PopupNavigationService.DisplayPopup("DisplayDruckVorlagenPage", model);
        }

        public void OpenWorkflows()
        {
            if (PopupNavigationService.IsAboutToDisplayPopup<DisplayWorkflowsViewModel>(
                    "DisplayWorkflowsPage"))
            {
                return;
            }

            var model = ViewModelFactory.CreateViewModel<DisplayWorkflowsViewModel>(null);

            model.AddViewModel(GetAdditionalOptionsServiceRequest.Result.WorkflowEvents);

            model.GetCurrentObjekt += GetCurrentObjekt;

            PopupNavigationService.DisplayPopup("DisplayWorkflowsPage", model);
        }

        public void SetObjectKeys(WorkflowObjectId[] workflowObjectId, VorlagensetTyp[] druckVorlagensetTyp = null)
        {
            // Keys of zero or below are dropped: ids {0, 5} leave {5} and mark a workflow page,
            // while null or {0} leave the flag false because a null or zero Length does not
            // compare greater than zero.
            var filteredWorkflowObjekt = workflowObjectId?.Where(id => id > 0).ToArray();

            _isWorkflowPage = filteredWorkflowObjekt?.Length > 0;

            var filteredDruckVorlagenObjekt =
                druckVorlagensetTyp?.Where(id => id > 0).ToArray();

            _isDruckenPage = filteredDruckVorlagenObjekt?.Length > 0;

            // Request keys are replaced only when at least one list has a positive key, so a page
            // with none leaves the request's earlier keys in place.
            if (_isDruckenPage || _isWorkflowPage)
            {
                GetAdditionalOptionsServiceRequest.WorkflowObjectKey = filteredWorkflowObjekt;
                GetAdditionalOptionsServiceRequest.DruckVorlagensetTyp = filteredDruckVorlagenObjekt;
            }

            // Notifies even when nothing changed, so bound views and command states pick up the
            // new page flags.
            OnPropertyChanged(nameof(IsOpenWorkflowsVisible));
            OpenWorkflowsCommand.OnCanExecuteChanged();
            OnPropertyChanged(nameof(IsOpenDruckVorlagenVisible));
            OpenDruckVorlagenCommand.OnCanExecuteChanged();
        }

        protected override void OnAppearing(bool isPushed)
        {
            base.OnAppearing(isPushed);

            SetObjectKeys(_workflowObjectIds, _druckVorlagensetTyps);

            // Pages without keys never subscribe or query, so both commands stay hidden.
            if (_isDruckenPage || _isWorkflowPage)
            {
                GetAdditionalOptionsServiceRequest.OnSucceeded += GetAdditionalOptionsServiceRequest_Finished;
                GetAdditionalOptionsServiceRequest.OnThrewException +=
                    GetAdditionalOptionsServiceRequest_OnThrewException;

                // If the request has any status other than None after RefreshIfBlank, the flags
                // are computed from its current Result at once; otherwise a Refresh starts and the
                // handlers set the flags when it ends.
                GetAdditionalOptionsServiceRequest.RefreshIfBlank();
                if (GetAdditionalOptionsServiceRequest.RequestStatus != ServiceRequestStatus.None)
                {
                    AreWorkflowsAvailable();
                    AreDruckVorlagenAvailable();
                }
                else
                {
                    GetAdditionalOptionsServiceRequest.Refresh();
                }
            }
        }

        protected override void OnDisappearing(bool isPopped)
        {
            base.OnDisappearing(isPopped);

            // Pairs with the attach in OnAppearing so repeated appearances do not stack handlers.
            GetAdditionalOptionsServiceRequest.OnSucceeded -= GetAdditionalOptionsServiceRequest_Finished;
            GetAdditionalOptionsServiceRequest.OnThrewException -= GetAdditionalOptionsServiceRequest_OnThrewException;
        }

        protected virtual KeyObject GetCurrentObjekt(WorkflowObjectId workflowObjectId) => null;

        protected virtual KeyObject GetCurrentObjekt(VorlagensetTyp mobileVorlagensetTyp) => null;

        /// <summary>
        /// A failure still recomputes the flags; if Result is null, both come out false and the
        /// commands hide.
        /// </summary>
        private void GetAdditionalOptionsServiceRequest_OnThrewException(Exception exception)
        {
            GetAdditionalOptionsServiceRequest_Finished();
        }

        private void GetAdditionalOptionsServiceRequest_Finished()
        {
            AreDruckVorlagenAvailable();
            AreWorkflowsAvailable();
        }

        private void AreDruckVorlagenAvailable()
        {
            // Comparing with true turns a null Result or null list into false.
            _areDruckVorlagenAvailable =
                GetAdditionalOptionsServiceRequest.Result?.DruckVorlagenSets?.Any() == true;

            OnPropertyChanged(nameof(IsOpenDruckVorlagenVisible));
            OpenDruckVorlagenCommand.OnCanExecuteChanged();
        }

        private void AreWorkflowsAvailable()
        {
            _areWorkflowsAvailable = GetAdditionalOptionsServiceRequest.Result?.WorkflowEvents?.Any() ==
                                     true;

            OnPropertyChanged(nameof(IsOpenWorkflowsVisible));
            OpenWorkflowsCommand.OnCanExecuteChanged();
        }
    }
}
