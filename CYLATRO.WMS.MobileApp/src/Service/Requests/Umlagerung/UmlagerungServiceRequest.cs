/*
 * Relocates a SammelWarenBuchung from a source place to a target WarenLagerPlatz through the goods
 * booking service and returns an EinlagerungResult. It also overrides the base's forbidden-content
 * result check, which its two empty subclasses inherit.
 */
using CYLATRO.MobileApp.Shared.Core;
using CYLATRO.MobileApp.Shared.Core.Service.Requests;
using CYLATRO.WMS.MobileApp.Data.Services;
using CYLATRO.WMS.MobileApp.Model.Result;
using CYLATRO.WMS.MobileApp.Model.WarenBuchung;
using CYLATRO.WMS.MobileApp.Model.WarenLagerPlatz;
using System.Threading.Tasks;

namespace CYLATRO.WMS.MobileApp.Service.Requests.Umlagerung
{
    public class UmlagerungServiceRequest : ServiceObjectRequest<EinlagerungResult>, IUmlagerungServiceRequest
    {
        #region Constructors

        public UmlagerungServiceRequest(IServiceProvider serviceProvider) : base(serviceProvider)
        {
        }

        #endregion

        #region Properties

        public SammelWarenBuchung SammelWarenBuchung { get; set; }

        public int QuellplatzKey { get; set; }

        public WarenLagerPlatz Zielplatz { get; set; }

        public bool IgnoreWarnings { get; set; }

        #endregion

        #region Methods

        protected override Task<EinlagerungResult> FetchObjectAsync()
        {
            return this.GetService<IWarenBuchungService>().UmlagerungAsync(this.CancellationTokenSource.Token, this.QuellplatzKey, this.Zielplatz, this.SammelWarenBuchung, this.IgnoreWarnings, this.RequestId);
        }

        /// <summary>
        /// Treats a result as valid only when it carries a positive WarenLagerPlatzKey: key 12
        /// gives true, key 0 gives false, and null content makes the lifted comparison false as
        /// well.
        /// </summary>
        protected override bool IsForbiddenContentResultValid(EinlagerungResult content)
        {
            return content?.WarenLagerPlatzKey > 0;
        }

        #endregion
    }
}
