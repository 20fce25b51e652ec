
/*
 * No members; a distinct type with the contract of IOffenePositionenDerBestellungServiceRequest.
 */
namespace CYLATRO.WMS.MobileApp.Service.Requests.Wareneingang
{
    public interface IOffenePositionenDerBestellungServiceRequestMitKeyword : IOffenePositionenDerBestellungServiceRequest
    {
    }
}
