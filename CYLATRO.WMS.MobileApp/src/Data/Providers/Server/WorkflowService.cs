/*
 * Triggers a manual workflow event by calling one "execute" URI built from a workflow object id
 * and an event key. Nothing from the response is returned.
 */
using CYLATRO.MobileApp.Shared.Core;
using CYLATRO.WMS.Mobile.Contracts.Keys;
using CYLATRO.WMS.MobileApp.Data.Services;
using CYLATRO.WMS.MobileApp.Model;
using System.Threading;
using System.Threading.Tasks;

namespace CYLATRO.WMS.MobileApp.Data.Providers.Server
{
    public class WorkflowService : RestClientService, IWorkflowService
    {
        public WorkflowService(IServiceProvider serviceProvider) : base(serviceProvider)
        {
        }

        public async Task ExecuteManuellEventAsync(CancellationToken cancellationToken, WorkflowObjectId workflowObjectKey, WorkflowEventKey eventKey)
        {
            // There is no slash between "event" or "objekt" and the number that follows. Event 4
            // and trigger 9 give ".../event4/objekt9/execute". The object key is written as its
            // integer value.
            string restUri = string.Format("workflow/workflowObject/{0}/event{1}/objekt{2}/execute", (int)workflowObjectKey, eventKey.WorkflowEventId, eventKey.WorkflowTriggerId);
            await RestClient.GetAsync(cancellationToken, restUri);
        }
    }
}
