/*
 * Selectable row for one workflow event. Its title and object title are null, its details show the
 * event's DisplayName, and the list view model sets SelectItemCommand after creating it.
 */
using CYLATRO.MobileApp.Shared.Core.ViewModel.Base;
using CYLATRO.MobileApp.Shared.Core.ViewModel.Generic;
using CYLATRO.WMS.MobileApp.Model;

namespace CYLATRO.WMS.MobileApp.ViewModel.Base.Workflows
{
    public class EventInfoViewModel : PreviewModel<EventInfo>, IExecuteViewModel
    {
        public EventInfoViewModel(IBaseViewModelParams parameters, EventInfo model) : base(parameters, model)
        {
        }

        public RelayCommand SelectItemCommand { get; set; }

        public string ObjectGroupTitle => null;

        protected override string GetTitle()
        {
            return null;
        }

        protected override string GetDetails()
        {
            return DefinedModel.DisplayName;
        }
    }
}
