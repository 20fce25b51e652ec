/*
 * Triggers a workflow event for a workflow object id. It extends the plain IServiceRequest, so it
 * declares no result type.
 */
using CYLATRO.MobileApp.Shared.Core.Service.Requests;
using CYLATRO.WMS.Mobile.Contracts.Keys;
using CYLATRO.WMS.MobileApp.Model;

namespace CYLATRO.WMS.MobileApp.Service.Requests;

public interface IExecuteWorkflowServiceRequest : IServiceRequest
{
    WorkflowObjectId WorkflowObjectKey { get; set; }
    WorkflowEventKey EventKey { get; set; }
}
