/*
 * Request contract carrying a single PlatzId on top of IServiceRequestWithAutoStore.
 */
namespace CYLATRO.WMS.MobileApp.Service.Requests.Inventur;

public interface ICreateAndCompleteInventurServiceRequest : IServiceRequestWithAutoStore
{
    int PlatzId { get; set; }
}
