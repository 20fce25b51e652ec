/*
 * Holds the state of one batch pick list and sends its server requests. Starting a list (by key or
 * by number), picking an item and swapping a storage location each end in a success handler that
 * replaces PickDaten with the server's result. A pick runs through PickArtikelFinished, an
 * optional cut request, and then PerformPick, which adds port and bin data when an AutoStore port
 * is set. The handlers subscribed in the constructor are removed in Dispose.
 */
using System;
using System.Linq;
using CYLATRO.MobileApp.Shared.Core;
using CYLATRO.MobileApp.Shared.Core.Localization;
using CYLATRO.MobileApp.Shared.Core.Service.Requests;
using CYLATRO.WMS.MobileApp.Model;
using CYLATRO.WMS.MobileApp.Model.AutoStore;
using CYLATRO.WMS.MobileApp.Model.Benutzer;
using static CYLATRO.WMS.MobileApp.Model.Berechtigung;
using CYLATRO.WMS.MobileApp.Model.Picklisten;
using CYLATRO.WMS.MobileApp.Model.WarenBuchung;
using CYLATRO.WMS.MobileApp.Service.Requests.Kommissionierung;
using CYLATRO.WMS.MobileApp.Service.Requests.Sammelkommissionierung;
using IPickArtikelServiceRequest = CYLATRO.WMS.MobileApp.Service.Requests.Sammelkommissionierung.IPickArtikelServiceRequest;

namespace CYLATRO.WMS.MobileApp.Domain.Sammelkommissionierung
{
    public sealed class Sammelkommissionierung : Kommissionierung, ISammelkommissionierung
    {
        private readonly IAutoStoreState _autoStoreState;
        /// <summary>
        /// Number of the last list the server reported as fully picked; it is set only in the pick
        /// success handler.
        /// </summary>
        private string _lastPickedPicklistenNr;

        public Sammelkommissionierung(ILocalizationProvider localizationProvider, IActionSheetService actionSheetService, IPickArtikelServiceRequest pickArtikelServiceRequest,
            IDeleteWms2LightServiceRequest deleteWms2LightServiceRequest, IResetPicklisteStatusServiceRequest resetPicklisteStatusServiceRequest,
            IKommissionierungLagerplatzTauschenServiceRequest lagerplatzTauschenServiceRequest,
            IStartPicklisteByIdServiceRequest startPicklisteByIdServiceRequest, IStartPicklisteByNumberServiceRequest startPicklisteByNumberServiceRequest,
            IAutoStoreState autoStoreState, IDeletePicklisteServiceRequest deletePicklisteServiceRequest,
            IUserState userState, IAlertService alertService) :
            base(localizationProvider, actionSheetService, pickArtikelServiceRequest, deleteWms2LightServiceRequest, resetPicklisteStatusServiceRequest, lagerplatzTauschenServiceRequest, userState, alertService)
        {
            StartPicklisteByIdServiceRequest = startPicklisteByIdServiceRequest ?? throw new ArgumentNullException(nameof(startPicklisteByIdServiceRequest));
            StartPicklisteByNumberServiceRequest = startPicklisteByNumberServiceRequest ?? throw new ArgumentNullException(nameof(startPicklisteByNumberServiceRequest));
            
            DeletePicklisteServiceRequest = deletePicklisteServiceRequest ?? throw new ArgumentNullException(nameof(deletePicklisteServiceRequest));
            UserState = userState ?? throw new ArgumentNullException(nameof(userState));
            _autoStoreState = autoStoreState ?? throw new ArgumentNullException(nameof(autoStoreState));

            // These stay subscribed for the object's lifetime and are removed in Dispose. Success
            // of the delete request is handled by the controller, not here.
            PickArtikelServiceRequest.OnSucceeded += PickArtikelServiceRequest_OnSucceeded;
            LagerplatzTauschenServiceRequest.OnSucceeded += LagerplatzTauschenServiceRequest_OnSucceeded;
            StartPicklisteByIdServiceRequest.OnSucceeded += StartPicklisteById_OnSucceeded;
            StartPicklisteByNumberServiceRequest.OnSucceeded += StartPicklisteByNumber_OnSucceeded;
        }

        public IStartPicklisteByIdServiceRequest StartPicklisteByIdServiceRequest { get; }

        public IStartPicklisteByNumberServiceRequest StartPicklisteByNumberServiceRequest { get; }

        public IDeletePicklisteServiceRequest DeletePicklisteServiceRequest { get; }

        public IUserState UserState { get; }

        public string LastPickedPicklistenNr
        {
            get => _lastPickedPicklistenNr;
            set => Set(ref _lastPickedPicklistenNr, value);
        }

        /// <summary>
        /// Callback for the content choice after a missing-content-code error: stores the chosen
        /// content and sends the pick again. It relies on AutoStoreWarenBuchung and CloseBinOptions
        /// already existing from the earlier PerformPick, which creates them when a port is set.
        /// </summary>
        public void SetAutoStoreBinContent(AutoStoreBinContent content)
        {
            PickArtikelInfo.AutoStoreWarenBuchung.CloseBinOptions.Content = content;
            PerformPick();
        }

        protected override void Dispose(bool disposing)
        {
            PickArtikelServiceRequest.OnSucceeded -= PickArtikelServiceRequest_OnSucceeded;
            LagerplatzTauschenServiceRequest.OnSucceeded -= LagerplatzTauschenServiceRequest_OnSucceeded;
            StartPicklisteByIdServiceRequest.OnSucceeded -= StartPicklisteById_OnSucceeded;
            StartPicklisteByNumberServiceRequest.OnSucceeded -= StartPicklisteByNumber_OnSucceeded;

            base.Dispose(disposing);
        }

        protected override void PerformPick()
        {
            // Skipped while a pick request is still running, so a second trigger does not send the
            // same pick twice.
            if (!PickArtikelServiceRequest.IsRefreshing)
            {
                // With a port, any existing booking and close options are kept, so a content set
                // by SetAutoStoreBinContent survives the resend. Port and bin ids are rewritten
                // each time, and the bin id falls back to 0 when the position has no bin. Without
                // a port the AutoStore part is dropped.
                if (_autoStoreState.HasPortId)
                {
                    PickArtikelInfo.AutoStoreWarenBuchung ??= new AutoStoreWarenBuchung();
                    PickArtikelInfo.AutoStoreWarenBuchung.CloseBinOptions ??= new AutoStoreCloseBinOptions();
                    PickArtikelInfo.AutoStoreWarenBuchung.PortId = _autoStoreState.PortId;
                    PickArtikelInfo.AutoStoreWarenBuchung.BinId = CurrendPickPos?.AutoStoreBin?.BinId ?? 0;
                }
                else
                {
                    PickArtikelInfo.AutoStoreWarenBuchung = null;
                }
                PickArtikelServiceRequest.ArtikelInfo = PickArtikelInfo;
                PickArtikelServiceRequest.PicklistenId = PickDaten.PicklisteKey;
                PickArtikelServiceRequest.PicklistenSortOptions = SortOptions;
                PickArtikelServiceRequest.Refresh();
            }
        }

        protected override MobileRechtKey GetNichtReservierenBerechtigung()
        {
            return MobileRechtKey.SammelkommissionierungMengeNichtReservieren;
        }

        protected override MobileRechtKey GetAusbuchenBerechtigung()
        {
            return MobileRechtKey.SammelkommissionierungFehlbestandAusbuchen;
        }

        /// <summary>
        /// A result with no positions but a key above 0 marks the list as completed, and its number
        /// is kept. The pick info is cleared before PickDaten is replaced, so no input from the
        /// finished pick carries over.
        /// </summary>
        private void PickArtikelServiceRequest_OnSucceeded()
        {
            var result = PickArtikelServiceRequest?.Result;
            if (result == null)
            {
                return;
            }

            if (result.PicklistenPos?.FirstOrDefault() == null && result.PicklisteKey > 0)
            {
                LastPickedPicklistenNr = result.PicklisteNr;
            }
            ResetAuftragZuschnitt?.Invoke();
            PickArtikelInfo = null;
            PickDaten = result;
        }

        /// <summary>
        /// Same replacement as after a pick, but without the completion check or the cut reset.
        /// </summary>
        private void LagerplatzTauschenServiceRequest_OnSucceeded()
        {
            var result = LagerplatzTauschenServiceRequest?.Result;
            if (result == null)
            {
                return;
            }

            PickArtikelInfo = null;
            PickDaten = result;
        }

        private void StartPicklisteById_OnSucceeded()
        {
            PickDaten = StartPicklisteByIdServiceRequest.Result;
        }

        private void StartPicklisteByNumber_OnSucceeded()
        {
            PickDaten = StartPicklisteByNumberServiceRequest.Result;
        }

        /// <summary>
        /// NeuReservierenListe hands over to another storage location instead of picking. Otherwise
        /// a cut is requested only when all of these hold: the item is a Teilmengen article, no
        /// subset values exist yet, Stueckzahl is above 0, and the first valid combination with the
        /// chosen SubsetNumber needs a cut. Example: Stueckzahl 3, SubsetValues null and a matching
        /// combination with IsCutNeeded true raises ArtikelZuschneidenRequested. Once the cut sets
        /// SubsetValues, the next call goes straight to PerformPick.
        /// </summary>
        public override void PickArtikelFinished()
        {
            if (PickArtikelInfo.FehlmengenHandling == PickArtikelFehlmengenHandling.NeuReservierenListe)
            {
                AndererLagerplatzRequested?.Invoke();
            }
            else
            {
                if (CurrendPickPos.Artikel.IsTeilmengenArtikel && PickArtikelInfo.SubsetValues == null && PickArtikelInfo.Stueckzahl > 0)
                {
                    var mhdChargeToPick = CurrendPickPos.ValidMhdChargeCombinations.FirstOrDefault(v => v.SubsetNumber == PickArtikelInfo.SubsetNumber);
                    if (mhdChargeToPick?.IsCutNeeded == true)
                    {
                        ArtikelZuschneidenRequested?.Invoke();
                        return;
                    }
                }
                PerformPick();
            }
        }

        /// <summary>
        /// Restarts the loaded list, and does nothing when no data is loaded. It starts by key when
        /// the server supports the PicklistenStartenEindeutig feature, otherwise by the list
        /// number.
        /// </summary>
        public override void ReloadPickliste()
        {
            var pickDaten = PickDaten;
            if (pickDaten == null)
            {
                return;
            }

            if (UserState.CanServerSupportFeature(FeatureFlags.PicklistenStartenEindeutig))
            {
                StartPickliste(pickDaten.PicklisteKey);
            }
            else
            {
                StartPickliste(pickDaten.PicklisteNr);
            }
        }

        /// <summary>
        /// Both overloads send the current sort options, and the result replaces PickDaten in the
        /// matching success handler.
        /// </summary>
        public void StartPickliste(int key)
        {
            StartPicklisteByIdServiceRequest.PicklisteKey = key;
            StartPicklisteByIdServiceRequest.PicklistenSortOptions = SortOptions;
            StartPicklisteByIdServiceRequest.Refresh();
        }

        public void StartPickliste(string picklisteOrBestellNr)
        {
            StartPicklisteByNumberServiceRequest.PicklisteOrBestellNr = picklisteOrBestellNr;
            StartPicklisteByNumberServiceRequest.PicklistenSortOptions = SortOptions;
            StartPicklisteByNumberServiceRequest.Refresh();
        }

        /// <summary>
        /// Only sends the request; closing the popup and refreshing the list happen in the
        /// controller's success handler.
        /// </summary>
        public void DeletePickliste(Pickliste pickliste)
        {
            DeletePicklisteServiceRequest.PicklistenId = pickliste.Key;
            DeletePicklisteServiceRequest.Refresh();
        }
    }
}
