/*
 * Fires a manual workflow event: FetchDataAsync hands WorkflowObjectKey and EventKey with the
 * cancellation token to IWorkflowService and yields no result object.
 */
using System.Threading.Tasks;
using CYLATRO.MobileApp.Shared.Core.Service.Requests;
using CYLATRO.WMS.MobileApp.Data.Services;
using CYLATRO.WMS.MobileApp.Model;
using CYLATRO.WMS.Mobile.Contracts.Keys;
using IServiceProvider = CYLATRO.MobileApp.Shared.Core.IServiceProvider;

namespace CYLATRO.WMS.MobileApp.Service.Requests
{
    public class ExecuteWorkflowServiceRequest : ServiceRequest, IExecuteWorkflowServiceRequest
    {
        public ExecuteWorkflowServiceRequest(IServiceProvider serviceProvider) : base(serviceProvider)
        {
        }

        /// <summary>
        /// Neither key notifies on change, and both are read only when the fetch runs.
        /// </summary>
        public WorkflowObjectId WorkflowObjectKey { get; set; }

        public WorkflowEventKey EventKey { get; set; }

        protected override async Task FetchDataAsync()
        {
            await base.GetService<IWorkflowService>().ExecuteManuellEventAsync(base.CancellationTokenSource.Token, WorkflowObjectKey, EventKey);
        }
    }
}
