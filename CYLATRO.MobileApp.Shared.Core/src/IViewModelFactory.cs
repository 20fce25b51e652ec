/*
 * Creates view models deriving from BaseViewModel, with an optional model object. The second
 * overload also takes an array of constructor types.
 */
using CYLATRO.MobileApp.Shared.Core.ViewModel.Base;

namespace CYLATRO.MobileApp.Shared.Core
{
    public interface IViewModelFactory
    {
        TViewModelType CreateViewModel<TViewModelType>(object model = null) where TViewModelType : BaseViewModel;

        TViewModelType CreateViewModel<TViewModelType>(object model, System.Type[] constructorTypes) where TViewModelType : BaseViewModel;
    }
}
