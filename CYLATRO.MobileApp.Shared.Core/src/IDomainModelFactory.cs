/*
 * Creates a domain model by type; the type must be a class implementing IDomainModel.
 */
namespace CYLATRO.MobileApp.Shared.Core
{
    public interface IDomainModelFactory
    {
        TDomainModelType CreateDomainModel<TDomainModelType>() where TDomainModelType : class, IDomainModel;
    }
}
