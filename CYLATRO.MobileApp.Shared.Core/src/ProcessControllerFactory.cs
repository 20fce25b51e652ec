/*
 * Creates process controllers through the instance creation in InstanceFactoryBase, and accepts
 * only types that implement IProcessController.
 */
using System;

namespace CYLATRO.MobileApp.Shared.Core
{
    public class ProcessControllerFactory : InstanceFactoryBase
    {
        public ProcessControllerFactory(IServiceProvider instanceFactory) : base(instanceFactory)
        {
        }

        public TControllerType CreateProcessController<TControllerType>() where TControllerType : class, IProcessController
        {
            return this.CreateInstance<TControllerType>();
        }
    }
}
