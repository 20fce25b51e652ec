/*
 * Header row for an event group in the workflow list. It holds the group key and name from an
 * EventInfo. Its object title, details and select command are null.
 */
using CYLATRO.MobileApp.Shared.Core.ViewModel.Base;
using CYLATRO.WMS.MobileApp.Model;

namespace CYLATRO.WMS.MobileApp.ViewModel.Base.Workflows
{
    public class EventGroupViewModel : BaseViewModel, IExecuteViewModel
    {
        public EventGroupViewModel(IBaseViewModelParams parameters, EventInfo model) :
            base(parameters)
        {
            Key = model.GroupKey;
            
            Title = model.GroupName;
        }

        public int Key { get; }

        public string Title { get; }

        public string ObjectGroupTitle => null;

        public string Details => null;
        public RelayCommand SelectItemCommand => null;
    }
}
