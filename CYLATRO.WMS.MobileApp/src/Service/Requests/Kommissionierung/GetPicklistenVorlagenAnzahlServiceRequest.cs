/*
 * Fetches a PicklistenVorlage from IPicklisteService by PicklistenVorlageId, routing each call
 * through a queue shared by the whole class.
 */
using System.Threading.Tasks;
using CYLATRO.MobileApp.Shared.Core;
using CYLATRO.MobileApp.Shared.Core.Service.Requests;
using CYLATRO.MobileApp.Shared.Core.Utils;
using CYLATRO.WMS.MobileApp.Data.Services;
using CYLATRO.WMS.MobileApp.Model.Picklisten;

namespace CYLATRO.WMS.MobileApp.Service.Requests.Kommissionierung
{
    public class GetPicklistenVorlagenAnzahlServiceRequest : ServiceObjectRequest<PicklistenVorlage>, IGetPicklistenVorlagenAnzahlServiceRequest
    {
        private int _picklistenVorlageId;
        /// <summary>
        /// Because the queue is static, the ordering it enforces spans every instance of this
        /// request, not only repeated runs of one object.
        /// </summary>
        private static readonly TaskQueue TaskQueue = new TaskQueue();

        #region constructor

        public GetPicklistenVorlagenAnzahlServiceRequest(IServiceProvider serviceProvider) : base(serviceProvider)
        {
        }

        #endregion

        /// <summary>
        /// Requested PicklistenVorlageId
        /// </summary>
        public int PicklistenVorlageId
        {
            get => _picklistenVorlageId;
            set
            {
                // The assignment always calls ParameterChanged, even when the id does not change.
                _picklistenVorlageId = value;
                ParameterChanged();
            }
        }

        protected override async Task<PicklistenVorlage> FetchObjectAsync()
        {
            var service = GetService<IPicklisteService>();
            // The token is captured here, when the call is enqueued. PicklistenVorlageId, however,
            // is read inside the lambda when the queue runs it, so an id assigned in between is
            // the one that gets sent.
            var cancellationToken = CancellationTokenSource.Token;

            // get object - ensure all requests are processed in order (we don't want requests to catch up)
            return await TaskQueue.EnqueueAsync(() => service.GetPicklistenVorlagenAnzahlAsync(cancellationToken, PicklistenVorlageId));
        }
    }
}
