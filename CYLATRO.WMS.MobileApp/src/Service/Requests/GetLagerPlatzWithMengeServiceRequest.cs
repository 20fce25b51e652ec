/*
 * Abstract object request for a WarenLagerPlatzWithMenge that adds only a Name property and
 * declares no fetch of its own.
 */
using CYLATRO.MobileApp.Shared.Core.Service.Requests;
using CYLATRO.WMS.MobileApp.Data.Services;
using CYLATRO.WMS.MobileApp.Model.WarenLagerPlatz;
using IServiceProvider = CYLATRO.MobileApp.Shared.Core.IServiceProvider;

namespace CYLATRO.WMS.MobileApp.Service.Requests
{
    public abstract class GetLagerPlatzWithMengeServiceRequest : ServiceObjectRequest<WarenLagerPlatzWithMenge>,
        ILagerPlatzWithMengeServiceRequest
    {
        protected GetLagerPlatzWithMengeServiceRequest(IServiceProvider serviceProvider) : base(serviceProvider)
        {
        }

        /// <summary>
        /// This is a plain property, and setting it triggers no reload.
        /// </summary>
        public string Name { get; set; }
    }
}
