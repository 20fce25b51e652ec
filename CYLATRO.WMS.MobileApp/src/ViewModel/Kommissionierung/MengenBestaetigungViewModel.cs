/*
 * Drives the popup that shows the quantity to pick for one booking article and asks the user to
 * confirm the article by entering or scanning its number. An embedded
 * StandardArtikelEingabeViewModel takes the input with MHD, charge and quantity entry switched
 * off. When that entry finishes, or the confirmation button is pressed, OnMengeBestaetigt is
 * raised with the article held here. Assigning BuchungArtikel and each appearance refresh the
 * formatted quantity and reset the entry, and scanner input is passed to the entry while the page
 * is shown.
 */
namespace CYLATRO.WMS.MobileApp.ViewModel.Kommissionierung
{
    using System;
    using CYLATRO.MobileApp.Shared.Core;
    using CYLATRO.MobileApp.Shared.Core.Localization;
    using CYLATRO.MobileApp.Shared.Core.ViewModel.Base;
    using CYLATRO.WMS.MobileApp.Model.WarenBuchung;
    using CYLATRO.WMS.MobileApp.ViewModel.Base;
    using CYLATRO.WMS.MobileApp.ViewModel.Components;
    using WarenBuchungArtikelWithArtikelKeyInfo = CYLATRO.WMS.MobileApp.Model.WarenBuchung.WarenBuchungArtikel<CYLATRO.WMS.MobileApp.Model.Artikel.Artikel, CYLATRO.WMS.MobileApp.Model.WarenBuchung.WarenBuchungArtikelInfoWithArtikelKey>;

    public class MengenBestaetigungViewModel : PageViewModel, IPopupViewModel
    {
        private readonly IMengeFormatter _mengeFormatter;

        private string _menge;

        /// <summary>
        /// Article being confirmed; its ArtikelInfo.Stueckzahl supplies the shown quantity and its
        /// Artikel.Nummer the placeholder in the entry.
        /// </summary>
        private WarenBuchungArtikelWithArtikelKeyInfo _buchungArtikel;

        public MengenBestaetigungViewModel(IPageViewModelParams parameters, IMengeFormatter mengeFormatter)
            : base(parameters)
        {
            this._mengeFormatter = mengeFormatter ?? throw new ArgumentNullException(nameof(mengeFormatter));

            this.DoPlayReadySoundOnAppearing = true;

            this.ArtikelEingabe = this.CreateSubViewModel<StandardArtikelEingabeViewModel>();
            // Configured here so the entry is set up before any BuchungArtikel arrives;
            // UpdateValues repeats the configuration after each reset.
            this.ConfigureArtikelEingabe();

            this.Title = this.LocalizationProvider.Localize("MengenBestaetigung_Title");
            this.Instruction = this.LocalizationProvider.Localize("MengenBestaetigung_Instruction");
            this.ConfirmationButtonTitle = this.LocalizationProvider.Localize("MengenBestaetigung_Confirmation_Button_Title");
            this.CancelButtonTitle = this.LocalizationProvider.Localize("MengenBestaetigung_Cancel_Button_Title");
            this.MengeTitle = this.LocalizationProvider.Localize("MengenBestaetigung_Menge_Title");
            this.ArtikelNummerTitle = this.LocalizationProvider.Localize("MengenBestaetigung_ArtikelNummer_Title");
            this.LagerplatzTitle = this.LocalizationProvider.Localize("MengenBestaetigung_Lagerplatz_Title");
            this.ArtikelEingabeLabelTitle = this.LocalizationProvider.Localize("MengenBestaetigung_ArtikelEingabe_Label_Title");

            this.ConfirmationCommand = this.CreateCommand(this.Confirm, nameof(this.ConfirmationCommand));
            this.CancelCommand = this.CreateCommand(this.Cancel, nameof(this.CancelCommand));

            this.DesiredFocusIdentifier = "MengenBestaetigungArtikelNummer";
        }

        public event Action<WarenBuchungArtikelWithArtikelKeyInfo> OnMengeBestaetigt;

        public event Action OnCancelled;

        public string ConfirmationButtonTitle { get; }

        public string CancelButtonTitle { get; }

        public StandardArtikelEingabeViewModel ArtikelEingabe { get; }

        public RelayCommand ConfirmationCommand { get; }

        public RelayCommand CancelCommand { get; }

        public string Instruction { get; }

        public string MengeTitle { get; }

        public string ArtikelNummerTitle { get; }

        public string LagerplatzTitle { get; }

        public string ArtikelEingabeLabelTitle { get; }

        /// <summary>
        /// Plain auto-property that raises no change notification of its own.
        /// </summary>
        public string Lagerplatz { get; set; }

        public WarenBuchungArtikelWithArtikelKeyInfo BuchungArtikel
        {
            get => this._buchungArtikel;
            set
            {
                this._buchungArtikel = value;
                // Every assignment, even of the same article, refreshes the quantity and resets
                // the entry; null is stored, but the shown values are left as they were.
                this.UpdateValues();
            }
        }

        public string Menge
        {
            get => this._menge;
            private set => this.Set(ref this._menge, value);
        }

        /// <summary>
        /// Announces the quantity as information text, and does nothing while no article or no
        /// ArtikelInfo is set.
        /// </summary>
        public void BroadcastMenge()
        {
            var warenBuchung = this.BuchungArtikel?.ArtikelInfo;

            if (warenBuchung is null)
            {
                return;
            }

            var message = this.LocalizationProvider.Localize("MengenBestaetigung_Message", this._mengeFormatter.FormatMenge(warenBuchung.Stueckzahl));

            this.TextBroadcastService.Broadcast(TextBroadcastType.Information, null, message);
        }

        protected override void OnAppearing(bool isPushed)
        {
            base.OnAppearing(isPushed);

            // Also refreshed on every appearance, so the entry starts reset even when the same
            // article is shown again.
            this.UpdateValues();
            this.ArtikelEingabe.OnFinished += this.ArtikelEingabe_OnFinished;
        }

        protected override void OnDisappearing(bool isPopped)
        {
            base.OnDisappearing(isPopped);

            this.ArtikelEingabe.OnFinished -= this.ArtikelEingabe_OnFinished;
        }

        protected override void HandleBluetoothInputInMainThread(string input)
        {
            // Scans go to the entry, which decides when the input is complete and then raises
            // OnFinished.
            this.ArtikelEingabe.HandleBluetoothInput(input);
        }

        private void ArtikelEingabe_OnFinished(WarenBuchungArtikelWithArtikelKeyInfo buchungArtikel)
        {
            // The article the entry passes in is ignored; confirmation always reports the
            // BuchungArtikel assigned to this view model.
            this.Confirm();
        }

        private void Confirm()
        {
            this.OnMengeBestaetigt?.Invoke(this.BuchungArtikel);
        }

        private void Cancel()
        {
            this.OnCancelled?.Invoke();
        }

        private void UpdateValues()
        {
            var warenBuchung = this.BuchungArtikel;

            if (warenBuchung is null)
            {
                return;
            }

            this.Menge = this._mengeFormatter.FormatMenge(warenBuchung.ArtikelInfo.Stueckzahl);

            // First reset, then configuration and placeholder, so the expected article number
            // appears as the hint in a cleared entry.
            this.ArtikelEingabe.Reset();
            this.ConfigureArtikelEingabe();
            this.ArtikelEingabe.ArtikelNummerPlaceholder = warenBuchung.Artikel.Nummer;
        }

        private void ConfigureArtikelEingabe()
        {
            this.ArtikelEingabe.RequiresMhdInput = false;
            this.ArtikelEingabe.RequiresChargeInput = false;
            this.ArtikelEingabe.MengenEingabeViewModel.IsMengenEingabeVisible = false;
        }
    }
}
