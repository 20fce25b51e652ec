/*
 * Second Plusbuchung step: the article is already chosen, and the user scans or types a bin.
 * Rescanning the same article raises the quantity instead. Comment and quantity are not kept
 * locally but read from and written to the shared Plusbuchung object: the comment through the
 * Get/SetComment overrides, and the quantity through a PropertyChanged handler attached while the
 * page is visible. Submitting a bin name sets Plusbuchung.LagerPlatz, and a successful bin lookup
 * sets it from the request result. The current article serves as the object for article-label
 * templates and article workflow objects.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Collections.Generic;
using CYLATRO.MobileApp.Shared.Core.Data.Exceptions;
using CYLATRO.MobileApp.Shared.Core.Model;
using CYLATRO.MobileApp.Shared.Core.Service.Requests;
using CYLATRO.MobileApp.Shared.Core.ViewModel.Components;
using CYLATRO.WMS.MobileApp.Domain.Plusbuchung;
using CYLATRO.WMS.MobileApp.Model;
using CYLATRO.WMS.MobileApp.Model.Artikel;
using CYLATRO.WMS.MobileApp.Model.Drucken;
using CYLATRO.WMS.MobileApp.Model.WarenBuchung;
using CYLATRO.WMS.MobileApp.Model.WarenLagerPlatz;
using CYLATRO.WMS.MobileApp.Service.Requests;
using CYLATRO.WMS.MobileApp.Service.Requests.Wareneingang;
using CYLATRO.WMS.MobileApp.ViewModel.Base;
using CYLATRO.WMS.MobileApp.ViewModel.Components;
using CYLATRO.WMS.MobileApp.ViewModel.Generic;
using CYLATRO.WMS.MobileApp.ViewModel.Wareneingang;
using CYLATRO.MobileApp.Shared.Core;

namespace CYLATRO.WMS.MobileApp.ViewModel.Plusbuchung
{
    public class SelectLagerPlatzViewModel : SelectLagerPlatzForArtikelViewModel
    {
        /// <summary>
        /// The base receives one template type and one workflow object type; both GetCurrentObjekt
        /// overrides answer with the current article.
        /// </summary>
        public SelectLagerPlatzViewModel(IPageViewModelParams parameters, ILagerPlatzServiceRequest selectLagerPlatz, IPlusbuchung plusbuchung) : base(parameters, selectLagerPlatz, new[] { VorlagensetTyp.ArtikelEtikett }, new []{ WorkflowObjectId.Artikel })
        {
            Plusbuchung = plusbuchung ?? throw new ArgumentNullException(nameof(plusbuchung));

            MengenEingabeViewModel = CreateSubViewModel<MengenEingabeViewModel>();
            MengenEingabeViewModel.SetAvailableMengenModes(MengenEingabeMode.Manual, MengenEingabeMode.Locked);

            Title = LocalizationProvider.Localize("Plusbuchung_SelectLagerPlatz_Title");
            // Also called again on appearing. It does nothing while BuchungArtikel is null, so the
            // text is filled once the article is known.
            UpdateInstruction();

            LagerPlatzTitle = LocalizationProvider.Localize("Plusbuchung_SelectLagerPlatz_LagerPlatz");
            CommentTitle = LocalizationProvider.Localize("Plusbuchung_SelectLagerPlatz_Comment");
            MengeTitle = LocalizationProvider.Localize("Plusbuchung_SelectLagerPlatz_Menge");
            SubmitButtonText = LocalizationProvider.Localize("Plusbuchung_SelectLagerPlatz_Submit_Button_Title");

            LeerePlaetzeViewModel.Title = LocalizationProvider.Localize("Plusbuchung_SelectLagerPlatz_LeerePlaetze");
            BelegtePlaetzeViewModel.Title = LocalizationProvider.Localize("Plusbuchung_SelectLagerPlatz_BelegtePlaetze");

            // Focus starts on the combined article-or-bin scan field.
            DesiredFocusIdentifier = nameof(ArtikelOrLagerPlatz);
        }

        public IPlusbuchung Plusbuchung { get; }

        public MengenEingabeViewModel MengenEingabeViewModel { get; }

        public string MengeTitle { get; }

        protected override void SetComment(string value)
        {
            Plusbuchung.Comment = value;
        }

        protected override string GetComment()
        {
            // Gives an empty string rather than null when there is no comment or no domain object.
            return Plusbuchung?.Comment ?? string.Empty;
        }

        protected override WarenBuchungArtikelInfoWithArtikelKey GetCurrentArtikelInfo()
        {
            // Expects BuchungArtikel to be set; there is no null check here.
            return Plusbuchung.BuchungArtikel.ArtikelInfo;
        }

        protected override void SubmitArtikelOrLagerPlatz()
        {
            bool isKommentarPflichtPlusbuchung = UserStateViewModel?.UserState?.Options?.IstKommentarPflichtPlusbuchung == true;

            // Special input is handled first. When SubmitInputCommand returns true the input was
            // consumed, possibly updating the field or the quantity through the two setters, and
            // nothing else runs.
            if (SubmitInputCommand(ArtikelOrLagerPlatz, s => ArtikelOrLagerPlatz = s, q => MengenEingabeViewModel.Menge = q))
            {
                return;
            }

            // A rescan of the last article counts up instead of being treated as a bin. Both sides
            // are lowercased, so "AB12" matches a stored "ab12". For example, quantity 3 becomes
            // 4, the new count is broadcast as a scan message and the field is cleared.
            if (ArtikelOrLagerPlatz.ToLower() == Plusbuchung.LastScannedArtikelNummer)
            {
                // When serial numbers are present, a rescan only warns and leaves the quantity
                // unchanged, because such articles are stored one by one.
                if (Plusbuchung.BuchungArtikel.ArtikelInfo.Seriennummern?.Count > 0)
                {
                    var message = LocalizationProvider.Localize("ArtikelEingabe_Seriennummerartikel_Einzeln_Einlagern");
                    TextBroadcastService.Broadcast(TextBroadcastType.Warning, message);
                    return;
                }

                MengenEingabeViewModel.Menge++;
                TextBroadcastService.Broadcast(TextBroadcastType.Scan, null, $"{MengenEingabeViewModel.Menge}");
                ArtikelOrLagerPlatz = string.Empty;
                return;
            }

            // The comment rule applies only to submitting a bin, not to rescans of the article.
            if (isKommentarPflichtPlusbuchung
                && string.IsNullOrEmpty(Comment))
            {
                var message = LocalizationProvider.Localize("Plusbuchung_SelectLagerPlatz_Kommentar_Fehlt");
                TextBroadcastService.Broadcast(TextBroadcastType.Warning, message);
                SetFocus(nameof(Comment));
                return;
            }

            // Stores only the typed name. LagerPlatz_OnSucceeded sets the same property from the
            // lookup result.
            Plusbuchung.LagerPlatz = new WarenLagerPlatz { Name = ArtikelOrLagerPlatz };
        }

        protected override void LagerPlatz_OnSucceeded()
        {
            Plusbuchung.LagerPlatz = LagerPlatzServiceRequest.Result;
        }

        protected override void LagerPlatz_OnThrewException(Exception e)
        {
            if (e.GetType() == typeof(NotFoundException))
            {
                var message = LocalizationProvider.Localize("Plusbuchung_SelectLagerPlatz_LagerPlatzNotFound");
                TextBroadcastService.Broadcast(TextBroadcastType.Warning, message);
            }
            else
            { 
                ExceptionHandler.HandleException(e);
            }
        }

        protected override void OnAppearing(bool isPushed)
        {
            base.OnAppearing(isPushed);

            UpdateInstruction();

            // Starts at the article info's Stueckzahl, or 1 when there is none. This runs before
            // the handler is attached, so this assignment is not written back.
            MengenEingabeViewModel.Menge = Plusbuchung?.BuchungArtikel?.ArtikelInfo?.Stueckzahl ?? 1;
            // Quantity entry is disabled only when the article has serial number tracking.
            MengenEingabeViewModel.IsEnabled = !(Plusbuchung?.BuchungArtikel?.Artikel?.IsSeriennummerverfolgung == true);

            // Attached after the initial quantity is set. OnDisappearing detaches it, so edits are
            // written back only while the page is visible.
            MengenEingabeViewModel.PropertyChanged += MengenEingabeViewModel_PropertyChanged;
        }

        protected override void OnDisappearing(bool isPopped)
        {
            base.OnDisappearing(isPopped);

            MengenEingabeViewModel.PropertyChanged -= MengenEingabeViewModel_PropertyChanged;
        }

        protected override KeyObject GetCurrentObjekt(WorkflowObjectId workflowObjectId)
        {
            return Plusbuchung?.BuchungArtikel?.Artikel;
        }

        protected override KeyObject GetCurrentObjekt(VorlagensetTyp mobileVorlagensetTyp)
        {
            return Plusbuchung?.BuchungArtikel?.Artikel;
        }

        /// <summary>
        /// Joins parts with " - ": first the localized instruction for the article number, then
        /// batch, best-before date, non-empty subset dimensions and serial numbers, each only when
        /// the article has that trait. With batch and best-before only, the result is
        /// "&lt;instruction&gt; - &lt;charge&gt; - &lt;date&gt;".
        /// </summary>
        private void UpdateInstruction()
        {
            var buchungArtikel = Plusbuchung?.BuchungArtikel;

            if (buchungArtikel == null)
            {
                return;
            }

            var instructionParts = new List<string>
            {
                LocalizationProvider.Localize("Plusbuchung_SelectLagerPlatz_Instruction", buchungArtikel.Artikel.Nummer)
            };

            if (buchungArtikel.Artikel.IsChargeArtikel)
            {
                instructionParts.Add(buchungArtikel.ArtikelInfo.Charge);
            }
            if (buchungArtikel.Artikel.IsMhdArtikel)
            {
                instructionParts.Add(DateTimeFormatter.ToShortDate(buchungArtikel.ArtikelInfo.Mhd));
            }
            if (buchungArtikel.Artikel.IsTeilmengenArtikel && !string.IsNullOrEmpty(buchungArtikel.ArtikelInfo.SubsetDimensionen))
            {
                instructionParts.Add(buchungArtikel.ArtikelInfo.SubsetDimensionen);
            }
            if (buchungArtikel.Artikel.IsSeriennummerverfolgung)
            {
                // For serial-tracked articles, Seriennummern is read without a null check, and the
                // numbers are joined with ", ".
                instructionParts.Add(string.Join(", ", buchungArtikel.ArtikelInfo.Seriennummern.Select(s => s.Nummer)));
            }

            Instruction = string.Join(" - ", instructionParts);
        }

        private void MengenEingabeViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Reacts only to changes of Menge. Each new value is copied into the shared article
            // info's Stueckzahl when that info exists.
            if (e.PropertyName.Equals(nameof(MengenEingabeViewModel.Menge)))
            {
                if (Plusbuchung?.BuchungArtikel?.ArtikelInfo != null)
                {
                    Plusbuchung.BuchungArtikel.ArtikelInfo.Stueckzahl = MengenEingabeViewModel.Menge;
                }
            }
        }
    }
}
