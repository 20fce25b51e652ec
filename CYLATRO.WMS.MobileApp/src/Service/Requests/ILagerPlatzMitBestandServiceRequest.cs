
/*
 * No members; a distinct type with the contract of ILagerPlatzServiceRequest.
 */
namespace CYLATRO.WMS.MobileApp.Service.Requests
{
    public interface ILagerPlatzMitBestandServiceRequest : ILagerPlatzServiceRequest
    {
    }
}
