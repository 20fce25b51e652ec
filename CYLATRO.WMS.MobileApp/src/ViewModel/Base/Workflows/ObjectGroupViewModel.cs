/*
 * Header row for a workflow object in the workflow list. It keeps the event's ObjectId as its key
 * and shows it as text from the workflow object formatter. Its title, details and select command
 * are null.
 */
using CYLATRO.MobileApp.Shared.Core.ViewModel.Base;
using CYLATRO.WMS.MobileApp.Model;

namespace CYLATRO.WMS.MobileApp.ViewModel.Base.Workflows
{
    public class ObjectGroupViewModel : BaseViewModel, IExecuteViewModel
    {
        public ObjectGroupViewModel(IBaseViewModelParams parameters, IWorkflowObjectFormatter workflowObjectFormatter, EventInfo model) :
            base(parameters)
        {
            Key = model.ObjectId;

            ObjectGroupTitle = workflowObjectFormatter.FormatEnum(model.ObjectId);
        }

        public WorkflowObjectId Key { get; }

        public string ObjectGroupTitle { get; }

        public string Title => null;

        public string Details => null;
        public RelayCommand SelectItemCommand => null;
    }
}
