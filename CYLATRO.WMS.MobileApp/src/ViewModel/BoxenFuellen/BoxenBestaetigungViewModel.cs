/*
 * Popup that confirms the target box for the article being booked during box filling, and takes
 * the quantity. When it appears it subscribes to the box swap request, fills Box, AuftragNummer
 * and the quantity input from BuchungArtikel, broadcasts an instruction and may start an
 * auto-confirm countdown. SubmitBoxId tries scanned text first as an EAN-128 code, then as an
 * article number that adds to the quantity, and otherwise hands it to the base box handling.
 * ConfirmBox writes the entered quantity to BoxenFuellenArtikelInfo, closes the popup and calls
 * FuelleBoxFinished. A successful swap stores the new box key there and confirms when its alert is
 * accepted.
 */
using CYLATRO.WMS.MobileApp.Service.Requests.Informationen;
using CYLATRO.WMS.MobileApp.Service.Requests.RollendeKommissionierung;
using CYLATRO.MobileApp.Shared.Core.ViewModel.Base;
using CYLATRO.WMS.MobileApp.Utils;
using CYLATRO.WMS.MobileApp.ViewModel.Base;
using CYLATRO.WMS.MobileApp.ViewModel.Components;
using CYLATRO.WMS.MobileApp.ViewModel.BoxenFuellen;
using System;
using System.Collections.Generic;
using System.Linq;
using CYLATRO.WMS.Domain.EAN128;
using CYLATRO.WMS.MobileApp.ViewModel.Generic;
using CYLATRO.WMS.MobileApp.Model.Artikel;
using System.Timers;
using CYLATRO.WMS.MobileApp.Domain.BoxenFuellen;
using CYLATRO.WMS.MobileApp.Model.WarenBuchung;
using CYLATRO.MobileApp.Shared.Core;
using IBoxenTauschenServiceRequest = CYLATRO.WMS.MobileApp.Service.Requests.RollendeKommissionierung.IBoxenTauschenServiceRequest;

namespace CYLATRO.WMS.MobileApp.ViewModel.BoxenFuellen
{
    public class BoxenBestaetigungViewModel : GeneralSelectBoxViewModel, IPopupViewModel
    {
        private string _box;
        private string _confirmationButtonTitle;
        private Timer _countdownTimer;
        private int _remainingSeconds;
        private string _auftragNummer;
        private string _menge;
        private readonly IBoxenTauschenServiceRequest _boxenTauschenServiceRequest;

        public BoxenBestaetigungViewModel(
            IPageViewModelParams parameters,
            IBoxenFuellen boxenFuellen,
            IBoxenTauschenServiceRequest boxenTauschenServiceRequest,
            IFindBoxByName boxByNameServiceRequest)
            : base(parameters, boxByNameServiceRequest, null, null)
        {
            BoxenFuellen = boxenFuellen ?? throw new ArgumentNullException(nameof(boxenFuellen));
            _boxenTauschenServiceRequest = boxenTauschenServiceRequest ?? throw new ArgumentNullException(nameof(boxenTauschenServiceRequest));
            DoPlayReadySoundOnAppearing = true;

            ConfirmationCommand = CreateCommand(Confirm, "ConfirmationCommand");
            CancelCommand = CreateCommand(Cancel, "CancelCommand");

            Title = LocalizationProvider.Localize("BoxenBestaetigung_Title");
            Instruction = LocalizationProvider.Localize("BoxenBestaetigung_Instruction");
            CancelButtonTitle = LocalizationProvider.Localize("BoxenBestaetigung_Cancel_Button_Title");
            BoxIdTitle = LocalizationProvider.Localize("BoxenBestaetigung_BoxId_Title");
            ArtikelNummerTitle = LocalizationProvider.Localize("BoxenBestaetigung_ArtikelNummer_Title");
            AuftragNummerTitle = LocalizationProvider.Localize("BoxenBestaetigung_AuftragNummer_Title");
            BoxEingabeLabelTitle = LocalizationProvider.Localize("BoxenBestaetigung_BoxEingabe_Label_Title");

            // The quantity input offers only the Manual and List modes.
            MengenEingabeViewModel = CreateSubViewModel<MengenEingabeViewModel>();
            MengenEingabeViewModel.SetAvailableMengenModes(MengenEingabeMode.Manual, MengenEingabeMode.List);
        }

        public IBoxenFuellen BoxenFuellen { get; set; }
        public string CancelButtonTitle { get; }
        public RelayCommand ConfirmationCommand { get; }
        public RelayCommand CancelCommand { get; }
        public string Instruction { get; }
        public string ArtikelNummerTitle { get; }
        public string AuftragNummerTitle { get; }
        public string BoxEingabeLabelTitle { get; }
        public MengenEingabeViewModel MengenEingabeViewModel { get; set; }
        public WarenBuchungArtikelBoxenFuellen BuchungArtikel { get; set; }

        public string ConfirmationButtonTitle
        {
            get => _confirmationButtonTitle;
            private set => Set(ref _confirmationButtonTitle, value);
        }

        public string Box
        {
            get => _box;
            private set => Set(ref _box, value);
        }

        public string AuftragNummer
        {
            get => _auftragNummer;
            private set => Set(ref _auftragNummer, value);
        }

        public string Menge
        {
            get => _menge;
            private set => Set(ref _menge, value);
        }

        protected override void OnAppearing(bool isPushed)
        {
            base.OnAppearing(isPushed);
            // Handlers are attached here and removed in OnDisappearing, so results of the shared
            // swap request reach this popup only while it is shown.
            _boxenTauschenServiceRequest.OnSucceeded += BoxenTauschenServiceRequest_OnSucceeded;
            _boxenTauschenServiceRequest.OnThrewException += BoxenTauschenServiceRequest_OnThrewException;

            UpdateValues();
            BroadcastBox();
        }

        protected override void OnDisappearing(bool isPopped)
        {
            base.OnDisappearing(isPopped);
            // Any swap still running is cancelled before the handlers are detached.
            _boxenTauschenServiceRequest.Cancel();
            _boxenTauschenServiceRequest.OnSucceeded -= BoxenTauschenServiceRequest_OnSucceeded;
            _boxenTauschenServiceRequest.OnThrewException -= BoxenTauschenServiceRequest_OnThrewException;

            // Without this the timer could still auto-confirm after the popup has closed.
            StopCountdown();
        }

        protected override string GetBoxPlatzName()
        {
            return BuchungArtikel.Item.Position.BoxPlatz.BoxPlatzId;
        }

        protected override void ConfirmBox()
        {
            // Stopping first nulls the timer, so a tick that is already queued cannot confirm a
            // second time.
            StopCountdown();

            // Without artikel info the popup only closes, and FuelleBoxFinished is not called.
            if (BoxenFuellen?.BoxenFuellenArtikelInfo == null)
            {
                PopupNavigationService.ClosePopup();
                return;
            }
            // The quantity is stored before the popup closes and before FuelleBoxFinished runs.
            BoxenFuellen.BoxenFuellenArtikelInfo.Stueckzahl = MengenEingabeViewModel.Menge;
            PopupNavigationService.ClosePopup();
            BoxenFuellen.FuelleBoxFinished();
        }

        protected override void SwapBoxen()
        {
            // The swap goes from the current position's box to the box found by name. The progress
            // dialog shown here is dismissed in both the success handler and the failure handler.
            var boxIdFrom = BuchungArtikel.Item.Position.BoxPlatz.Key;
            var boxIdTo = BoxByNameServiceRequestResult.Key;

            ProgressService.Show(ProgressDialogId);
            _boxenTauschenServiceRequest.FirstBoxId = boxIdFrom;
            _boxenTauschenServiceRequest.SecondBoxId = boxIdTo;
            _boxenTauschenServiceRequest.PicklistenId = BoxenFuellen.BoxenFuellenDaten.PicklisteKey;
            _boxenTauschenServiceRequest.Refresh();
        }

        protected override int GetZielBoxenPlatzKey()
        {
            return BuchungArtikel.Item.Position.BoxPlatz.WarenLagerPlatzKey;
        }

        protected override void SubmitBoxId()
        {
            var ean128Parser = Ean128Parser.Parse(BoxId);

            //Ean128 Code wurde verwendet
            if (!string.IsNullOrWhiteSpace(ean128Parser.GTIN))
            {
                // An EAN-128 count of 0 or less counts as one piece. A count of 3 adds 3 times the
                // matching Faktor.
                var anzahl = ean128Parser.Anzahl > 0 ? Convert.ToDecimal(ean128Parser.Anzahl) : 1M;
                var artikelFound = SetMengeIfArtikelNumberCorrect(ean128Parser.GTIN, anzahl);
                if (!artikelFound)
                {
                    // An unknown GTIN only reports an error and does not fall through to the box
                    // check.
                    TextBroadcastService.Broadcast(TextBroadcastType.Error, LocalizationProvider.Localize("BoxenFuellen_BoxenBestaetigung_ArtikelNumberNotFound"));
                }
                return;
            }

            // A plain article number adds one unit times its Faktor. Only text that is not a known
            // number is treated as a box.
            var success = SetMengeIfArtikelNumberCorrect(BoxId);
            if (!success)
            {
                // The countdown is stopped so it cannot confirm the old box while a swap is asked
                // for or runs.
                StopCountdown();
                base.SubmitBoxId();
            }
        }

        private void SetMengenEingabe()
        {
            // MengePickwagen is the upper limit, and the input is shown only for more than one
            // piece. With MengePickwagen 5 and Stueckzahl 1, 5 goes to HandleMengenSelection. With
            // Stueckzahl 3, the input keeps 3.
            var maxMenge = BuchungArtikel.Item.MengePickwagen;
            var stueckzahl = BuchungArtikel.ArtikelInfo.Stueckzahl;
            MengenEingabeViewModel.IsVisible = maxMenge > 1;
            MengenEingabeViewModel.MaxMenge = maxMenge;
            if (stueckzahl.IsMengeEqualTo(1))
            {
                MengenEingabeViewModel.HandleMengenSelection(maxMenge);
            }
            else
            {
                MengenEingabeViewModel.Menge = stueckzahl;
            }

            // Menge always shows the full Pickwagen quantity, not the entered amount.
            Menge = MengeFormatter.FormatMenge(maxMenge);
        }

        private void Cancel()
        {
            StopCountdown();
            PopupNavigationService.ClosePopup();
        }

        private void BoxenTauschenServiceRequest_OnSucceeded()
        {
            ProgressService.Dismiss(ProgressDialogId);
            var currentBoxenFuellenPosition = BuchungArtikel.Item.Position;
            var zielBoxenPlatz = BoxByNameServiceRequestResult;

            // The new box key is stored before the alert, so that ConfirmBox, which the alert's
            // accept button calls, finishes with the swapped box.
            BoxenFuellen.BoxenFuellenArtikelInfo.BoxPlatzKey = zielBoxenPlatz.Key;

            AlertService.DisplayAlert(
                LocalizationProvider.Localize("BoxenFuellen_BoxenBestaetigung_SwappedBoxes_Title"),
                LocalizationProvider.Localize("BoxenFuellen_BoxenBestaetigung_SwappedBoxes_Message", currentBoxenFuellenPosition.BoxPlatz.BoxPlatzId, zielBoxenPlatz.BoxPlatzId),
                LocalizationProvider.Localize("BoxenFuellen_BoxenBestaetigung_SwappedBoxes_AcceptButton"),
                ConfirmBox);
        }

        private void BoxenTauschenServiceRequest_OnThrewException(Exception exception)
        {
            ProgressService.Dismiss(ProgressDialogId);
            ExceptionHandler.HandleException(exception);
        }

        private new void UpdateValues()
        {
            // If BuchungArtikel is null, the fields, the countdown and the quantity input are left
            // as they are.
            if (BuchungArtikel == null)
            {
                return;
            }

            // Clears the scan field so each appearance starts with an empty box input.
            BoxId = string.Empty;
            Box = GetBoxPlatzName();
            AuftragNummer = BuchungArtikel.Item.Position.BoxPlatz.AuftragNr;

            // When auto-confirm is off, a countdown left from an earlier appearance is stopped.
            if (SettingsData.AutoBoxenBestaetigungEnabled)
            {
                StartCountdown();
            }
            else
            {
                StopCountdown();
            }

            // The title is set after the countdown starts so that it shows the remaining seconds.
            UpdateConfirmationButtonTitle();
            SetMengenEingabe();
        }

        private void BroadcastBox()
        {
            var boxenFuellenItem = BuchungArtikel?.Item;
            if (boxenFuellenItem == null)
            {
                return;
            }

            var mengePickwagen = boxenFuellenItem.MengePickwagen;
            // The quantity appears in the message only when IsMengeBestaetigungspflichtig holds
            // for it.
            var eingabeText = mengePickwagen.IsMengeBestaetigungspflichtig()
                ? LocalizationProvider.Localize("BoxenBestaetigung_Message_Menge", MengeFormatter.FormatMenge(mengePickwagen), Box)
                : LocalizationProvider.Localize("BoxenBestaetigung_Message", Box);
            TextBroadcastService.Broadcast(TextBroadcastType.Information, null, eingabeText);
        }

        private void StartCountdown()
        {
            // The duration is in milliseconds and is cut to whole seconds: 5000 gives 5 and 1500
            // gives 1. Below 1000 the result is 0, and the first tick confirms after one second.
            _remainingSeconds = SettingsData.BoxenBestaetigungDuration / 1000;
            // A running timer is stopped before it is replaced, so two countdowns never tick at
            // once.
            _countdownTimer?.Stop();
            // A System.Timers.Timer repeats by default, so this ticks every second until it is
            // stopped.
            _countdownTimer = new Timer(1000);
            _countdownTimer.Elapsed += CountdownTimer_Elapsed;
            _countdownTimer.Start();
        }

        private void StopCountdown()
        {
            if (_countdownTimer != null)
            {
                _countdownTimer.Stop();
                // Setting the field to null marks the countdown as inactive for the tick handler
                // and for the title logic.
                _countdownTimer = null;
                UpdateConfirmationButtonTitle();
            }
        }

        private void CountdownTimer_Elapsed(object sender, ElapsedEventArgs e)
        {
            // Ticks arrive on a pool thread, so a tick that fires just after a stop must be
            // dropped here. UI work is dispatched to the main thread.
            if (_countdownTimer?.Enabled ?? false)
            {
                // Starting from 3, the ticks give 2, 1 and 0, and the box is confirmed on the
                // third tick.
                _remainingSeconds = Math.Max(0, _remainingSeconds - 1);
                if (_remainingSeconds == 0)
                {
                    DispatchToMainThread(ConfirmBox);
                }
                else
                {
                    DispatchToMainThread(UpdateConfirmationButtonTitle);
                }
            }
        }

        private void UpdateConfirmationButtonTitle()
        {
            if (SettingsData.AutoBoxenBestaetigungEnabled && _countdownTimer != null)
            {
                ConfirmationButtonTitle = LocalizationProvider.Localize("BoxenBestaetigung_Confirmation_Countdown_Button_Title", _remainingSeconds);
            }
            else
            {
                ConfirmationButtonTitle = LocalizationProvider.Localize("BoxenBestaetigung_Confirmation_Button_Title");
            }
        }

        private void Confirm()
        {
            // When the typed box input can be submitted it goes through box validation. Otherwise
            // the current box is confirmed directly.
            if (SubmitBoxIdCommand.CanExecute(null))
            {
                SubmitBoxIdCommand.Execute(null);
            }
            else
            {
                ConfirmBox();
            }
        }

        private bool SetMengeIfArtikelNumberCorrect(string number, decimal eingegebeneMenge = 1)
        {
            // The position is matched by the booked article's key, and the scanned number is
            // compared with its ArtikelSpeicher entries, ignoring case. With Menge 2 and Faktor 6
            // the result is 8. If MaxMenge is 7, an error is broadcast and Menge stays 2.
            var position = BoxenFuellen.BoxenFuellenDaten.Positionen.FirstOrDefault(p => p.Artikel.Key == BuchungArtikel.Artikel.Key);
            var artikelSpeicherMitFaktor = position?.ArtikelSpeicherList.FirstOrDefault(s => string.Equals(s.Nummer, number, StringComparison.OrdinalIgnoreCase));
            if (artikelSpeicherMitFaktor != null)
            {
                var newMenge = MengenEingabeViewModel.Menge + eingegebeneMenge * artikelSpeicherMitFaktor.Faktor;
                if (newMenge > MengenEingabeViewModel.MaxMenge)
                {
                    TextBroadcastService.Broadcast(TextBroadcastType.Error, LocalizationProvider.Localize("BoxenFuellen_BoxenBestaetigung_MengeGtDemand"));
                }
                else
                {
                    MengenEingabeViewModel.Menge = newMenge;
                    TextBroadcastService.Broadcast(TextBroadcastType.Information, null, LocalizationProvider.Localize("BoxenFuellen_BoxenBestaetigung_Menge", MengeFormatter.FormatMenge(MengenEingabeViewModel.Menge)));
                    BoxId = string.Empty;
                }
                // True means the number was recognized, even when the quantity was rejected, so
                // the caller does not treat it as a box.
                return true;
            }
            return false;
        }
    }
}
