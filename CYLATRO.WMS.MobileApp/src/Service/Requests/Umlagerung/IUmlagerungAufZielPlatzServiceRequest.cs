
/*
 * No members; a distinct type with the contract of IUmlagerungServiceRequest.
 */
namespace CYLATRO.WMS.MobileApp.Service.Requests.Umlagerung
{
    public interface IUmlagerungAufZielPlatzServiceRequest : IUmlagerungServiceRequest
    {
    }
}
