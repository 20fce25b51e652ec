/*
 * Creates domain models through their first public constructor, resolving every constructor
 * parameter from the service provider without caching.
 */
using System;

namespace CYLATRO.MobileApp.Shared.Core
{
    public class DomainModelFactory : InstanceFactoryBase, IDomainModelFactory
    {
        public DomainModelFactory(IServiceProvider instanceFactory) : base(instanceFactory)
        { }

        public TDomainModelType CreateDomainModel<TDomainModelType>() where TDomainModelType : class, IDomainModel
        {
            return CreateInstanceWithoutParameterCaching<TDomainModelType>();
        }
    }
}
