/*
 * A page view model with a title and an observable collection of sub view models.
 */
using System.Collections.ObjectModel;

namespace CYLATRO.MobileApp.Shared.Core.ViewModel.Base
{
    public interface IPageViewModel
    {
        string Title { get; }

        ObservableCollection<BaseViewModel> SubViewModels { get; }
    }
}
