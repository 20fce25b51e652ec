/*
 * Shows two article lists for an inventory before it is booked: an Ausbuchen list and an Einbuchen
 * list. DoneCommand books the inventory through the injected IInventurDomain. Each time the page
 * appears with a positive InventurId, both list requests are pointed at that id, asked for all
 * articles, hooked to UpdateInstruction and refreshed. When the page disappears, the hooks are
 * removed and the loads cancelled. After each successful load, Instruction is rebuilt from the
 * summed quantities of both lists, and the two show commands open ArtikelBuchenViewModel for one
 * list type, passing on the domain and InventurId.
 */
using System;
using System.Linq;
using CYLATRO.MobileApp.Shared.Core.Localization;
using CYLATRO.MobileApp.Shared.Core.ViewModel.Base;
using CYLATRO.MobileApp.Shared.Core.ViewModel.Components;
using CYLATRO.WMS.MobileApp.Domain.Inventur;
using CYLATRO.WMS.MobileApp.Model.Artikel;
using CYLATRO.WMS.MobileApp.Service.Requests.Inventur;
using CYLATRO.WMS.MobileApp.ViewModel.Base;
using CYLATRO.WMS.MobileApp.ViewModel.Components;

namespace CYLATRO.WMS.MobileApp.ViewModel.Inventur
{
    public class InventurBuchenViewModel : PageViewModel
    {
        /// <summary>
        /// Both lists use the BuchenArtikel item type and differ only in preview model and request
        /// interface, and ShowAllArtikel's two type arguments mirror that pairing.
        /// </summary>
        public ServiceListRequestListViewModel<BuchenArtikel, AusbuchenArtikelPreviewModel, IGetAusbuchenArtikelForInventur>
            AusbuchenArtikelListViewModel { get; }

        public ServiceListRequestListViewModel<BuchenArtikel, EinbuchenArtikelPreviewModel, IGetEinbuchenArtikelForInventur>
            EinbuchenArtikelListViewModel { get; }

        public RelayCommand DoneCommand { get; }

        public string DoneButtonTitle { get; }

        public RelayCommand ShowAusbuchenArtikelCommand { get; }

        public RelayCommand ShowEinbuchenArtikelCommand { get; }

        public string ShowArtikelButtonTitle { get; }

        /// <summary>
        /// The caller must set this before the page appears, because OnAppearing loads nothing
        /// while it is zero or negative. Done and ShowAllArtikel pass it on without checking it.
        /// </summary>
        public int InventurId { get; set; }

        public string Instruction
        {
            get => _instruction;
            // Goes through Set rather than a plain field assignment, because the value changes
            // after construction whenever a list load succeeds.
            set => Set(ref _instruction, value);
        }

        private readonly IInventurDomain _inventurDomain;
        private string _instruction;

        public InventurBuchenViewModel(
            IPageViewModelParams parameters,
            IInventurDomain inventurDomain) : base(parameters)
        {
            _inventurDomain = inventurDomain ?? throw new ArgumentNullException(nameof(inventurDomain));

            AusbuchenArtikelListViewModel =
                CreateSubViewModel<ServiceListRequestListViewModel<BuchenArtikel, AusbuchenArtikelPreviewModel,
                    IGetAusbuchenArtikelForInventur>>();
            EinbuchenArtikelListViewModel =
                CreateSubViewModel<ServiceListRequestListViewModel<BuchenArtikel, EinbuchenArtikelPreviewModel,
                    IGetEinbuchenArtikelForInventur>>();

            Title = LocalizationProvider.Localize("Inventur_Buchen_Title");
            DoneButtonTitle = LocalizationProvider.Localize("Inventur_Buchen_Done_Button_Title");
            // These list titles are reused as the titles of the pages that the two show commands
            // open.
            AusbuchenArtikelListViewModel.Title = LocalizationProvider.Localize("Inventur_Buchen_Ausbuchen_Title");
            EinbuchenArtikelListViewModel.Title = LocalizationProvider.Localize("Inventur_Buchen_Einbuchen_Title");
            ShowArtikelButtonTitle = LocalizationProvider.Localize("Inventur_Buchen_ShowArtikelButton_Title");

            DoneCommand = CreateCommand(Done);
            ShowAusbuchenArtikelCommand = CreateCommand(() => ShowAllArtikel<IGetAusbuchenArtikelForInventur, AusbuchenArtikelPreviewModel>(AusbuchenArtikelListViewModel.Title));
            ShowEinbuchenArtikelCommand = CreateCommand(() => ShowAllArtikel<IGetEinbuchenArtikelForInventur, EinbuchenArtikelPreviewModel>(EinbuchenArtikelListViewModel.Title));

            // Runs once before any load, so the instruction first shows the formatted sums of
            // whatever the lists hold now; for empty lists Sum yields 0 for both.
            UpdateInstruction();
        }

        protected override void OnAppearing(bool isPushed)
        {
            base.OnAppearing(isPushed);
            if (InventurId > 0)
            {
                AusbuchenArtikelListViewModel.ServiceListRequest.InventurId = InventurId;
                EinbuchenArtikelListViewModel.ServiceListRequest.InventurId = InventurId;

                // Sets GetAllArtikel on both requests, so the sums in UpdateInstruction are taken
                // over all articles each request returns.
                AusbuchenArtikelListViewModel.ServiceListRequest.GetAllArtikel = true;
                EinbuchenArtikelListViewModel.ServiceListRequest.GetAllArtikel = true;

                // Subscribed on every appearance and removed in OnDisappearing; without that
                // removal, each return to the page would add another handler and UpdateInstruction
                // would run several times per load.
                AusbuchenArtikelListViewModel.ServiceListRequest.OnSucceeded += UpdateInstruction;
                EinbuchenArtikelListViewModel.ServiceListRequest.OnSucceeded += UpdateInstruction;

                AusbuchenArtikelListViewModel.Refresh();
                EinbuchenArtikelListViewModel.Refresh();
            }
        }

        protected override void OnDisappearing(bool isPopped)
        {
            base.OnDisappearing(isPopped);
            AusbuchenArtikelListViewModel.ServiceListRequest.OnSucceeded -= UpdateInstruction;
            EinbuchenArtikelListViewModel.ServiceListRequest.OnSucceeded -= UpdateInstruction;
            // Cancels any loads still in flight once the page is left.
            AusbuchenArtikelListViewModel.Cancel();
            EinbuchenArtikelListViewModel.Cancel();
        }

        private void UpdateInstruction()
        {
            // Sums Menge over each list's items and then formats the total; for example, Ausbuchen
            // items of 2 and 3.5 give 5.5. The Ausbuchen sum fills the first placeholder of the
            // localized text and the Einbuchen sum fills the second.
            var menge = MengeFormatter.FormatMenge(AusbuchenArtikelListViewModel.Items.Sum(a => a.DefinedModel.Menge));
            var ausgabeMenge = MengeFormatter.FormatMenge(EinbuchenArtikelListViewModel.Items.Sum(a => a.DefinedModel.Menge));

            Instruction = LocalizationProvider.Localize(
                "Inventur_Buchen_Instruction_Title",
                menge,
                ausgabeMenge);
        }

        private void Done()
        {
            // Books the whole inventory by its id through the domain; the view model itself does
            // nothing further after the call.
            _inventurDomain.BucheInventur(InventurId);
        }

        private void ShowAllArtikel<TGetArtikelServiceRequest, TBuchenArtikelPreviewModel>(string title)
            where TGetArtikelServiceRequest : class, IGetBuchenArtikelForInventur
            where TBuchenArtikelPreviewModel : BuchenArtikelPreviewModel
        {
            // The new page's view model receives the same IInventurDomain instance that this page
            // holds.
            var nextViewModel = CreateViewModel<ArtikelBuchenViewModel<TGetArtikelServiceRequest, TBuchenArtikelPreviewModel>>(_inventurDomain);
            // Removes every colon from the list title, so a title such as 'Ausbuchen:' becomes
            // 'Ausbuchen' for the page heading.
            nextViewModel.Title = title.Replace(":", string.Empty);
            nextViewModel.InventurId = InventurId;
            NavigationService.NavigateTo(
                NavigationService.GetCurrentProcessController(),
                "Inventur.ArtikelBuchen",
                nextViewModel);
        }
    }
}
