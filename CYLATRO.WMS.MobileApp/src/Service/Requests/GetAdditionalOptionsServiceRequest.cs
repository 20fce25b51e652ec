/*
 * Loads extra options for a screen. The print template types and the workflow object keys are held
 * as arrays, and each change to either is reported through ParameterChanged. FetchObjectAsync
 * passes both arrays to IAdditionalOptionsService to get an AdditionalOptions object.
 */
using System;
using System.Threading.Tasks;
using CYLATRO.MobileApp.Shared.Core.Service.Requests;
using CYLATRO.WMS.MobileApp.Data.Services;
using CYLATRO.WMS.MobileApp.Model;
using CYLATRO.WMS.MobileApp.Model.Drucken;
using IServiceProvider = CYLATRO.MobileApp.Shared.Core.IServiceProvider;

namespace CYLATRO.WMS.MobileApp.Service.Requests
{
    public class GetAdditionalOptionsServiceRequest : ServiceObjectRequest<AdditionalOptions>, IGetAdditionalOptionsServiceRequest
    {
        private VorlagensetTyp[] _druckVorlagensetTyp;

        private WorkflowObjectId[] _workflowObjectKey;

        public GetAdditionalOptionsServiceRequest(IServiceProvider serviceProvider) : base(serviceProvider)

        {
        }

        public VorlagensetTyp[] DruckVorlagensetTyp
        {
            get => _druckVorlagensetTyp;
            set
            {
                if (Set(ref _druckVorlagensetTyp, value)) ParameterChanged();
            }
        }

        public WorkflowObjectId[] WorkflowObjectKey
        {
            get => _workflowObjectKey;
            set
            {
                if (Set(ref _workflowObjectKey, value)) ParameterChanged();
            }
        }

        /// <summary>
        /// Returns the service task directly without awaiting it, and the service takes the
        /// workflow keys first and the print types second, the reverse of the property order here.
        /// </summary>
        protected override Task<AdditionalOptions> FetchObjectAsync()

        {
            return base.GetService<IAdditionalOptionsService>()
                       .GetAdditionalOptionsAsync(base.CancellationTokenSource.Token, WorkflowObjectKey, DruckVorlagensetTyp);
        }
    }
}
