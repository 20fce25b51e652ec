/*
 * Lists manual workflow events grouped by object and by event group, and runs the chosen one
 * through the workflow service request. AddViewModel turns the events into one flat list of header
 * and item view models. Selecting an item hands its event id, the current object's key and its
 * object id to the execute request, then refreshes the request.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CYLATRO.MobileApp.Shared.Core.ViewModel.Generic;
using CYLATRO.WMS.Mobile.Contracts.Keys;
using CYLATRO.WMS.MobileApp.Model;
using CYLATRO.WMS.MobileApp.Service.Requests;

namespace CYLATRO.WMS.MobileApp.ViewModel.Base.Workflows
{
    public class DisplayWorkflowsViewModel : ExecuteSelectedViewModelPage<EventInfo, IExecuteWorkflowServiceRequest>
    {
        public DisplayWorkflowsViewModel(IPageViewModelParams parameters,
            IExecuteWorkflowServiceRequest executeWorkflowServiceRequest) : base(parameters,
            executeWorkflowServiceRequest)
        {
            Title = LocalizationProvider.Localize("Workflow_Manuell_Title");
            CancelButtonTitle = LocalizationProvider.Localize("Workflow_Manuell_Cancel");
            ErrorText = LocalizationProvider.Localize("Workflow_Manuell_Error");
            SuccessText = LocalizationProvider.Localize("Workflow_Manuell_Success");
        }

        public Func<WorkflowObjectId, KeyObject> GetCurrentObjekt { get; set; }

        public override void AddViewModel(IEnumerable<EventInfo> models)
        {
            foreach (var eventInfo in models)
            {
                // Headers are found by searching the whole list, so each object gets one header
                // only. Events for objects A, B, A give headers A and B, and the second A event
                // lands after B's events.
                if (ViewModel.FirstOrDefault(
                        v => v is ObjectGroupViewModel objectGroupViewModel && objectGroupViewModel.Key == eventInfo.ObjectId) ==
                    null)
                {
                    ViewModel.Add(CreateViewModel<ObjectGroupViewModel>(eventInfo));
                }
                // Group keys of 0 or less get no header. The lookup spans all objects, so a group
                // key already seen under another object adds no new header.
                if (eventInfo.GroupKey > 0
                    && ViewModel.FirstOrDefault(
                        v => v is EventGroupViewModel eventGroupViewModel && eventGroupViewModel.Key == eventInfo.GroupKey) ==
                    null)
                {
                    ViewModel.Add(CreateViewModel<EventGroupViewModel>(eventInfo));
                }

                var eventInfoViewModel = CreateViewModel<EventInfoViewModel>(eventInfo);
                // Each item's command sets SelectedViewModel to the item. Because of the as cast,
                // any argument that is not an EventInfoViewModel sets it to null.
                eventInfoViewModel.SelectItemCommand = CreateCommand(ob => { SelectedViewModel = ob as EventInfoViewModel; }, "SelectEventInfo");

                ViewModel.Add(eventInfoViewModel);
            }
        }

        protected override void OnSelectedViewModelChanged(PreviewModel<EventInfo> selectedModel)
        {
            var eventInfo = selectedModel.DefinedModel;
            var eventInfoId = eventInfo.Id;
            // Uses 0 as the object key when no GetCurrentObjekt delegate is set or it returns
            // null.
            var objectKey = GetCurrentObjekt?.Invoke(eventInfo.ObjectId)?.Key ?? 0;
            var workflowObjectIds = eventInfo.ObjectId;
            ExecuteWorkflowEvent(eventInfoId, objectKey, workflowObjectIds);
        }

        private void ExecuteWorkflowEvent(int eventInfoId, int objektKey, WorkflowObjectId workflowObjectIds)
        {
            // Both keys are set on the request before Refresh, so the refresh uses this event's
            // values.
            var eventKey = new WorkflowEventKey(eventInfoId, objektKey);
            ExecuteServiceRequest.WorkflowObjectKey = workflowObjectIds;
            ExecuteServiceRequest.EventKey = eventKey;
            ExecuteServiceRequest.Refresh();
        }
    }
}
