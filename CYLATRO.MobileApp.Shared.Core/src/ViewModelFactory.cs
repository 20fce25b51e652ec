/*
 * Creates view models through InstanceFactoryBase: it picks a constructor by reflection and passes
 * it, together with an optional model, to CreateInstanceWithoutParameterCaching.
 */
using System;
using System.Linq;
using CYLATRO.MobileApp.Shared.Core.ViewModel.Base;

namespace CYLATRO.MobileApp.Shared.Core
{
    public class ViewModelFactory : InstanceFactoryBase, IViewModelFactory
    {
        public ViewModelFactory(IServiceProvider instanceFactory) : base(instanceFactory)
        {
        }

        public TViewModelType CreateViewModel<TViewModelType>(object model = null) where TViewModelType : BaseViewModel
        {
            // Takes the first public constructor that reflection reports. That order is not
            // defined when there are several, so such types should use the overload with explicit
            // types.
            var constructor = typeof(TViewModelType).GetConstructors().First();
            return this.CreateInstanceWithoutParameterCaching<TViewModelType>(model, constructor);
        }

        public TViewModelType CreateViewModel<TViewModelType>(object model, Type[] constructorTypes) where TViewModelType : BaseViewModel
        {
            // Picks the public constructor whose parameter types match exactly; GetConstructor
            // returns null when none does.
            var constructor = typeof(TViewModelType).GetConstructor(constructorTypes);
            return this.CreateInstanceWithoutParameterCaching<TViewModelType>(model, constructor);
        }
    }
}
