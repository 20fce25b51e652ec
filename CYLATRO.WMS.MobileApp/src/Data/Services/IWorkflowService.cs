/*
 * Fires a manual workflow event, given by its key, on a workflow object.
 */
using CYLATRO.WMS.Mobile.Contracts.Keys;
using System.Threading;
using System.Threading.Tasks;

namespace CYLATRO.WMS.MobileApp.Data.Services
{
    public interface IWorkflowService
    {
        Task ExecuteManuellEventAsync(CancellationToken cancellationToken, Model.WorkflowObjectId workflowObjectKey, WorkflowEventKey eventKey);
    }
}
