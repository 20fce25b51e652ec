/*
 * Holds the service requests for a permanent inventory of one storage place, together with the
 * follow-up actions the controller invokes after the article check. The article request's PlatzId
 * is the shared key. Both inventory-creating methods copy it, so it must be set before
 * CreateInventur or CreateAndCompleteInventur runs. The AutoStore state decides the AutoStore
 * path. With a port id, the closing and completing requests carry a booking with port and bin.
 * Without one, no booking is attached, and DontCreateInventur only raises OnFinished.
 */
using CYLATRO.MobileApp.Shared.Core.Domain;
using CYLATRO.WMS.MobileApp.Model.AutoStore;
using CYLATRO.WMS.MobileApp.Service.Requests;
using CYLATRO.WMS.MobileApp.Service.Requests.Inventur;
using System;

namespace CYLATRO.WMS.MobileApp.Domain
{
    public class PermanentInventur : DomainModel, IPermanentInventur
    {
        /// <summary>
        /// Every dependency is required, and a null argument throws ArgumentNullException before
        /// any property is set.
        /// </summary>
        public PermanentInventur(ICheckArtikelAufWarenLagerPlatzForPermanentInventurServiceRequest getArtikelServiceRequest, ICloseCurrentAndGetNextBinServiceRequest closeCurrentAndGetNextBinServiceRequest, ICreateAndCompleteInventurServiceRequest createAndCompleteInventurServiceRequest, Service.Requests.Informationen.ICreateSingleInventurServiceRequest createSingleInventurServiceRequest, IAutoStoreState autoStoreState)
        {
            GetArtikelServiceRequest = getArtikelServiceRequest ?? throw new ArgumentNullException(nameof(getArtikelServiceRequest));
            CloseCurrentAndGetNextBinServiceRequest = closeCurrentAndGetNextBinServiceRequest ?? throw new ArgumentNullException(nameof(closeCurrentAndGetNextBinServiceRequest));
            CreateAndCompleteInventurServiceRequest = createAndCompleteInventurServiceRequest ?? throw new ArgumentNullException(nameof(createAndCompleteInventurServiceRequest));
            CreateInventurServiceRequest = createSingleInventurServiceRequest ?? throw new ArgumentNullException(nameof(createSingleInventurServiceRequest));
            _autoStoreState = autoStoreState ?? throw new ArgumentNullException(nameof(autoStoreState));
        }

        /// <summary>
        /// Wird aufgerufen, wenn die Inventur abgeschlossen ist.
        /// </summary>
        public Action OnFinished { get; set; }

        /// <summary>
        /// Gibt an ob die Inventur behandlung bei gefüllten lagerplätzen übersprungen werden.
        /// Setzen wenn die Prüfung beim zurübergeben ignoriert werden soll, bzw. wenn es eh im Process geplant ist.
        /// </summary>
        public bool SkipPermanentInventurEnabled { get; set; }

        public ICheckArtikelAufWarenLagerPlatzForPermanentInventurServiceRequest GetArtikelServiceRequest { get; }

        public ICloseCurrentAndGetNextBinServiceRequest CloseCurrentAndGetNextBinServiceRequest { get; }

        public ICreateAndCompleteInventurServiceRequest CreateAndCompleteInventurServiceRequest { get; }

        public Service.Requests.Informationen.ICreateSingleInventurServiceRequest CreateInventurServiceRequest { get; }

        /// <summary>
        /// Read on every call rather than captured, so the port and bin values reflect the state at
        /// the moment a request is prepared.
        /// </summary>
        private readonly IAutoStoreState _autoStoreState;

        /// <summary>
        /// Returns null when no port id is set. Otherwise it returns a booking whose BinId falls
        /// back to 0 when the port state or its bin is missing. CloseBinOptions is always created
        /// here because the controller writes a chosen content into it before retrying a failed
        /// request.
        /// </summary>
        private AutoStoreWarenBuchung CreateAutostoreWarenBuchung()
        {
            return _autoStoreState.HasPortId
                ? new AutoStoreWarenBuchung
                {
                    CloseBinOptions = new AutoStoreCloseBinOptions(),
                    PortId = _autoStoreState.PortId,
                    BinId = _autoStoreState.PortState?.Bin?.BinId ?? 0
                }
                : null;
        }

        /// <summary>
        /// With a port, the current bin is closed and the next one requested, and completion is
        /// reported through that request's events. Without a port there is no bin to close, so
        /// OnFinished is raised at once.
        /// </summary>
        public void DontCreateInventur()
        {
            if (_autoStoreState.HasPortId)
            {
                CloseCurrentAndGetNextBinServiceRequest.AutoStoreWarenBuchung = CreateAutostoreWarenBuchung();
                CloseCurrentAndGetNextBinServiceRequest.Refresh();
            }
            else
            {
                OnFinished?.Invoke();
            }
        }

        /// <summary>
        /// Unlike CreateInventur, this attaches the AutoStore booking (null when no port), so a
        /// failure can be retried with a content choice.
        /// </summary>
        public void CreateAndCompleteInventur()
        {
            CreateAndCompleteInventurServiceRequest.PlatzId = GetArtikelServiceRequest.PlatzId;
            CreateAndCompleteInventurServiceRequest.AutoStoreWarenBuchung = CreateAutostoreWarenBuchung();
            CreateAndCompleteInventurServiceRequest.Refresh();
        }

        /// <summary>
        /// Sends no AutoStore booking; the request only receives the place key taken from the
        /// article check.
        /// </summary>
        public void CreateInventur()
        {
            CreateInventurServiceRequest.LagerplatzKey = GetArtikelServiceRequest.PlatzId;
            CreateInventurServiceRequest.Refresh();
        }
    }
}
