/*
 * Handles the counting of one storage location during stock-taking. Each finished entry from the
 * article input goes to ArtikelEingabe_OnFinished. Scanning the location itself ends the count
 * through DoneCommand. Any other article is added to the stock-taking domain, after a confirmation
 * if its best-before date has passed. After each add or delete, the done button title is refreshed
 * to show the counted total against the target quantity. The save button stays visible only while
 * the domain reports unsaved changes. Printing uses the location label template and the location
 * key.
 */
using System;
using System.Linq;
using CYLATRO.MobileApp.Shared.Core.Localization;
using CYLATRO.WMS.MobileApp.Model;
using CYLATRO.WMS.MobileApp.Model.Artikel;
using CYLATRO.WMS.MobileApp.Model.Drucken;
using CYLATRO.WMS.MobileApp.Model.WarenBuchung;
using CYLATRO.WMS.MobileApp.Service.Requests;
using CYLATRO.WMS.MobileApp.Service.Requests.Inventur;
using CYLATRO.WMS.MobileApp.Utils;
using CYLATRO.WMS.MobileApp.ViewModel.Base;

namespace CYLATRO.WMS.MobileApp.ViewModel.Inventur
{
    /// <summary>
    /// Stellt das ViewModel für die Zählung eines bestimmten Artikels eines Lagerplatzes dar
    /// </summary>
    public class CountArtikelViewModel : BaseCountArtikelViewModel
    {
        private readonly IMengeFormatter mengeFormatter;

        /// <summary>
        /// Initializes a new instance of the <see cref="CountArtikelViewModel"/> class.
        /// </summary>
        /// <param name="parameters">The page view model parameters.</param>
        /// <param name="artikelByArtikelSpeicherServiceRequest">The query, which get the artikel by a searchstring.</param>
        /// <param name="artikelForInventurServiceRequest">The query, which get the artikel with the inventur easy modus.</param>
        /// <param name="inventurDomain">The Inventurdomain to use.</param>
        /// <param name="mengeFormatter">The menge formatter.</param>
        public CountArtikelViewModel(
            IPageViewModelParams parameters,
            IFindArtikelByArtikelSpeicherServiceRequest<Artikel> artikelByArtikelSpeicherServiceRequest,
            IFindArtikelForInventurServiceRequest artikelForInventurServiceRequest,
            Domain.Inventur.IInventurDomain inventurDomain,
            IMengeFormatter mengeFormatter)
            : base(parameters, inventurDomain, artikelByArtikelSpeicherServiceRequest, artikelForInventurServiceRequest, new [] { VorlagensetTyp.LagerplatzEtikett })
        {
            this.mengeFormatter = mengeFormatter;

            Title = LocalizationProvider.Localize("Inventur_CountArtikel_Title");
            SaveButtonTitle = LocalizationProvider.Localize("Inventur_CountArtikel_Save_Button_Title");
            // Sets the title for the state at construction; OnAppearing recomputes it because the
            // domain list may change while the page is hidden.
            UpdateDoneButtonTitle();

            ArtikelEingabe.HandleArtikelFaktor = false;

            DoneCommand = CreateCommand(Done, nameof(DoneCommand));
            SaveCommand = CreateCommand(Save, nameof(SaveCommand));
        }

        /// <inheritdoc />
        protected override void OnAppearing(bool isPushed)
        {
            base.OnAppearing(isPushed);

            UpdateInstruction();
            UpdateDoneButtonTitle();
        }

        /// <inheritdoc />
        protected override KeyObject GetCurrentObjekt(VorlagensetTyp mobileVorlagensetTyp)
        {
            // The label print is keyed by the storage location; without a domain the key is 0.
            return new KeyObject(InventurDomain?.LagerPlatz.WarenLagerPlatzKey ?? 0);
        }
        
        /// <inheritdoc />
        protected override WarenBuchungArtikelViewModel GetArtikelViewModel(ArtikelInventur warenBuchungArtikel)
        {
            // Searches only the rows currently shown, so an article beyond the displayed batches
            // yields null.
            return ArtikelList?.FirstOrDefault(vm => vm.DefinedModel.Equals(warenBuchungArtikel));
        }

        protected override void ArtikelEingabe_OnFinished(WarenBuchungArtikel<Artikel, WarenBuchungArtikelInfoWithArtikelKey> buchungArtikel)
        {
            // An entry with article key 0 whose name equals the location name counts as a scan of
            // the location label and finishes the location.
            if (buchungArtikel.Artikel.Key == 0 && buchungArtikel.Artikel.Name == InventurDomain.LagerPlatz.WarenLagerPlatzName)
            {
                DoneCommand.ExecuteIfCan(null, true);
            }
            else
            {
                // The comparison is strict. With today as the 10th, a date of the 9th asks for
                // confirmation and the add runs only on accept. A date of the 10th is added at
                // once.
                if (buchungArtikel.Artikel.IsMhdArtikel && buchungArtikel.ArtikelInfo.Mhd < CurrentDateProvider.Today)
                {
                    AlertService.DisplayAlert(
                        LocalizationProvider.Localize("Inventur_ExpiredArticel_Title"),
                        LocalizationProvider.Localize("Inventur_ExpiredArticel_Message"),
                        LocalizationProvider.Localize("Inventur_ExpiredArticel_AcceptButton"),
                        () => AddArtikel(buchungArtikel),
                        LocalizationProvider.Localize("Inventur_ExpiredArticel_CancelButton"));
                }
                else
                {
                    AddArtikel(buchungArtikel);
                }
            }
        }

        /// <summary>
        /// The displayed list is rebuilt by the base class's collection-changed handler. The done
        /// button title is not tied to that handler, so it is refreshed here explicitly.
        /// </summary>
        private void AddArtikel(WarenBuchungArtikel<Artikel, WarenBuchungArtikelInfoWithArtikelKey> buchungArtikel)
        {
            InventurDomain.AddArtikel(buchungArtikel);
            // The input is cleared before the focus is set, so the next scan starts from an empty
            // entry.
            ArtikelEingabe.Reset();

            SetFocusToDesiredIdentifier();

            UpdateDoneButtonTitle();

            SoundPlayService.PlaySound(Core.SoundPlaySound.Ready);
        }

        protected override void DeleteArtikel(object obj)
        {
            base.DeleteArtikel(obj);
            // A delete changes the counted total, so the title has to be recomputed.
            UpdateDoneButtonTitle();
        }

        /// <summary>
        /// Aktualisiert die Anweisung an den Benutzer.
        /// </summary>
        private void UpdateInstruction()
        {
            Instruction = LocalizationProvider.Localize("Inventur_CountArtikel_Instruction", InventurDomain?.LagerPlatz?.WarenLagerPlatzName);
        }

        /// <summary>
        /// Aktualisiert den Titel des Beenden-Buttons
        /// </summary>
        private void UpdateDoneButtonTitle()
        {
            // Quantities are weighted by the article factor. Two entries, 2 with factor 6 and 3
            // with factor 1, give 15; a null or empty list gives 0.
            decimal totalMenge = InventurDomain.ArtikelList?.Sum(a => a.MengeAktuell * a.Faktor) ?? decimal.Zero;

            if (totalMenge > decimal.Zero)
            {
                decimal sollMenge = InventurDomain.LagerPlatz?.SollMengeAufPlatz ?? decimal.Zero;
                // A negative target quantity shows only the total; otherwise both values are
                // formatted. A missing location gives a target of 0 and therefore the two-value
                // form.
                DoneButtonTitle = LocalizationProvider.Localize("Inventur_CountArtikel_Done_Button_Title", sollMenge < 0 ? mengeFormatter.FormatMenge(totalMenge) : mengeFormatter.FormatMenge(totalMenge, sollMenge));
                SaveButtonVisible = !InventurDomain.AllChangesSaved;
            }
            else
            {
                // When nothing has been counted, there is nothing to save, so the button is hidden
                // regardless of the domain state.
                DoneButtonTitle = LocalizationProvider.Localize("Inventur_CountArtikel_Done_Button_Title_Empty");
                SaveButtonVisible = false;
            }
        }

        /// <summary>
        /// Speichert die Änderungen auf dem Platz
        /// </summary>
        private void Save()
        {
            // The base Done passes true; this intermediate save passes false.
            InventurDomain.SaveArtikel(false);
        }
    }
}
