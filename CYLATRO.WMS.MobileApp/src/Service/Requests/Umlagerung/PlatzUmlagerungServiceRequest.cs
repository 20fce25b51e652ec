/*
 * Relocates a PlatzWarenBuchung from a source place key to a target WarenLagerPlatz through the
 * goods booking service and returns PlatzWarenBuchungSuccessfull. Both empty subclasses reuse this
 * class unchanged.
 */
using CYLATRO.MobileApp.Shared.Core;
using CYLATRO.MobileApp.Shared.Core.Service.Requests;
using CYLATRO.WMS.MobileApp.Data.Services;
using CYLATRO.WMS.MobileApp.Model.WarenBuchung;
using CYLATRO.WMS.MobileApp.Model.WarenLagerPlatz;
using System.Threading.Tasks;

namespace CYLATRO.WMS.MobileApp.Service.Requests.Umlagerung
{
    public class PlatzUmlagerungServiceRequest : ServiceObjectRequest<PlatzWarenBuchungSuccessfull>, IPlatzUmlagerungServiceRequest
    {
        #region Constructors

        public PlatzUmlagerungServiceRequest(IServiceProvider serviceProvider) : base(serviceProvider)
        {
        }

        #endregion

        #region Properties

        public PlatzWarenBuchung PlatzWarenBuchung { get; set; }

        public int QuellplatzKey { get; set; }

        public WarenLagerPlatz Zielplatz { get; set; }

        /// <summary>
        /// Stays false unless the caller sets it.
        /// </summary>
        public bool IgnoreWarnings { get; set; }

        #endregion

        #region Methods

        protected override Task<PlatzWarenBuchungSuccessfull> FetchObjectAsync()
        {
            // Unlike UmlagerungServiceRequest, this class has no IsForbiddenContentResultValid
            // override, so that check keeps the base behaviour. The service task is returned
            // unawaited.
            return this.GetService<IWarenBuchungService>().PlatzUmlagerungAsync(this.CancellationTokenSource.Token, this.QuellplatzKey, this.Zielplatz, this.PlatzWarenBuchung, this.IgnoreWarnings, this.RequestId);
        }

        #endregion
    }
}
