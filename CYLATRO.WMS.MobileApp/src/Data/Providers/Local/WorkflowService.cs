/*
 * Handles a manual workflow event by running a check inside the inherited DelayedTaskAsync.
 * Nothing is executed or stored; the call only completes or fails depending on the event key.
 */
using System.Threading;
using System.Threading.Tasks;
using CYLATRO.MobileApp.Shared.Core;
using CYLATRO.MobileApp.Shared.Core.Data.Exceptions;
using CYLATRO.MobileApp.Shared.Core.Localization;
using CYLATRO.WMS.MobileApp.Data.Services;
using CYLATRO.WMS.MobileApp.Model;
using CYLATRO.WMS.MobileApp.Service;
using CYLATRO.WMS.Mobile.Contracts.Keys;

namespace CYLATRO.WMS.MobileApp.Data.Providers.Local {
    public class WorkflowService : Service, IWorkflowService
    {
        public WorkflowService(IServiceProvider serviceProvider, ISettingsData settingsData, ILocalizationProvider localizationProvider)
            : base(serviceProvider, settingsData, localizationProvider) { }

        /// <summary>
        /// Setzte Event
        /// </summary>
        /// <param name="cancellationToken">Abbruchtoken</param>
        /// <param name="workflowObjectKey">Workflowobjectschlüssel</param>
        /// <param name="eventKey">eventschlüssel</param>
        public async Task ExecuteManuellEventAsync(CancellationToken cancellationToken, WorkflowObjectId workflowObjectKey, WorkflowEventKey eventKey)
        {
            await DelayedTaskAsync(cancellationToken, () =>
            {
                // Only WorkflowEventId 1 with a positive WorkflowTriggerId passes: for example,
                // (1, 5) completes, while (2, 5) or (1, 0) throw. workflowObjectKey is never
                // consulted.
                if (eventKey.WorkflowEventId != 1 || eventKey.WorkflowTriggerId <= 0)
                {
                    // The message text is looked up through the localization key
                    // RestClient_Error_NotFound.
                    throw new NotFoundException(LocalizationProvider.Localize("RestClient_Error_NotFound"));
                }
            });
        }
    }
}
