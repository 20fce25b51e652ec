/*
 * Describes a request typed through IServiceObjectRequest with a decimal result, given only a
 * RetoureKey.
 */
using CYLATRO.MobileApp.Shared.Core.Service.Requests;

namespace CYLATRO.WMS.MobileApp.Service.Requests.Retoure
{
    public interface IResetRetoureServiceRequest : IServiceObjectRequest<decimal>
    {
        int RetoureKey { get; set; }
    }
}
