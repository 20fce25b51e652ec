/*
 * Describes a request typed through IServiceObjectRequest with DeleteRetoureResult, whose only
 * parameter is the integer RetourePosKey.
 */
using CYLATRO.MobileApp.Shared.Core.Service.Requests;
using CYLATRO.WMS.MobileApp.Model.Result;

namespace CYLATRO.WMS.MobileApp.Service.Requests.Retoure
{
    public interface IDeleteRetoureServiceRequest : IServiceObjectRequest<DeleteRetoureResult>
    {
        int RetourePosKey { get; set; }
    }
}
