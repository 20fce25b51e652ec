/*
 * Lets the user find an order for a return by keyword and hands the chosen order to the shared
 * return domain. A submitted keyword, typed or scanned, first goes to SubmitInputCommand. If it is
 * not handled there, it is reduced to a GTIN when it parses as EAN-128. It is then copied into the
 * list's service request with the chosen match option and search types, and Refresh runs that
 * request. The chosen order reaches the domain when a row is tapped, or automatically when an
 * order search returns exactly one hit. Event handlers are attached in OnAppearing and removed
 * again in OnDisappearing.
 */
using CYLATRO.MobileApp.Shared.Core.Data.Exceptions;
using CYLATRO.MobileApp.Shared.Core.Model;
using CYLATRO.MobileApp.Shared.Core.ViewModel.Base;
using CYLATRO.MobileApp.Shared.Core.ViewModel.Components;
using CYLATRO.WMS.Domain.EAN128;
using CYLATRO.WMS.MobileApp.Domain.Retoure;
using CYLATRO.WMS.MobileApp.Model.Info;
using CYLATRO.WMS.MobileApp.Service.Requests.Retoure;
using CYLATRO.WMS.MobileApp.ViewModel.Base;
using CYLATRO.WMS.MobileApp.ViewModel.Components;
using CYLATRO.WMS.MobileApp.ViewModel.Info.BaseViewModels;
using System;
using System.Collections.ObjectModel;
using System.Linq;

namespace CYLATRO.WMS.MobileApp.ViewModel.Retoure
{
    public class SelectAuftragViewModel : PageViewModel
    {
        private readonly IRetoureDomain _retoureDomain;

        public SelectAuftragViewModel(
            IPageViewModelParams parameters,
            IRetoureDomain retoureDomain) : base(parameters)
        {
            _retoureDomain = retoureDomain ?? throw new ArgumentNullException(nameof(retoureDomain));

            Title = LocalizationProvider.Localize("Retoure_SelectAuftrag_Title");
            RetoureTitle = LocalizationProvider.Localize("Retoure_SelectAuftrag_InstructionTitle");
            SubmitButtonText = LocalizationProvider.Localize("Retoure_SelectAuftrag_SubmitButton_Text");

            AuftragViewModel = CreateSubViewModel<ServiceListRequestListViewModel<Model.Auftrag.Auftrag, AuftragViewModel, IAuftragForRetoureServiceRequest>>();
            DesiredFocusIdentifier = nameof(SearchKeyWord);

            SubmitSearchKeyWordCommand = CreateCommand(SubmitSearchKeyWord, IsSubmitSearchKeyWordCommandButtonEnabled, nameof(SubmitSearchKeyWordCommand));

            // Alles stands for all three other types at once; SubmitSearchKeyWord expands it into
            // the three separate search types.
            SearchTypes = new ObservableCollection<EnumViewModel<SearchTypeId, ISearchTypeIdFormatter>>
            {
                CreateSubViewModel<EnumViewModel<SearchTypeId, ISearchTypeIdFormatter>>(SearchTypeId.Auftrag),
                CreateSubViewModel<EnumViewModel<SearchTypeId, ISearchTypeIdFormatter>>(SearchTypeId.Artikel),
                CreateSubViewModel<EnumViewModel<SearchTypeId, ISearchTypeIdFormatter>>(SearchTypeId.Kunde),
                CreateSubViewModel<EnumViewModel<SearchTypeId, ISearchTypeIdFormatter>>(SearchTypeId.Alles)
            };

            // The search type saved last in SettingsData is preselected, falling back to the first
            // entry, Auftrag, when no entry matches. Assigning through the setter also writes the
            // value back to SettingsData.
            SelectedSearchType = SearchTypes.FirstOrDefault(st => st.EnumValue == SettingsData.RetoureSearchType) ?? SearchTypes.First();

            SearchOptionen = GetAllEnumViewModels<SearchOptionId, ISearchOptionIdFormatter>();

            // The search option is chosen the same way: the saved option if one matches, otherwise
            // the first one returned by GetAllEnumViewModels.
            SelectedSearchOption = SearchOptionen.FirstOrDefault(so => so.EnumValue == SettingsData.RetoureSearchOption) ?? SearchOptionen.First();
        }

        private string _searchKeyWord;

        private EnumViewModel<SearchTypeId, ISearchTypeIdFormatter> _selectedSearchType;
        private EnumViewModel<SearchOptionId, ISearchOptionIdFormatter> _selectedSearchOption;

        public string RetoureTitle { get; }

        public string SubmitButtonText { get; }

        public ServiceListRequestListViewModel<Model.Auftrag.Auftrag, AuftragViewModel, IAuftragForRetoureServiceRequest> AuftragViewModel { get; }

        public RelayCommand SubmitSearchKeyWordCommand { get; }

        public ObservableCollection<EnumViewModel<SearchTypeId, ISearchTypeIdFormatter>> SearchTypes { get; }

        public ObservableCollection<EnumViewModel<SearchOptionId, ISearchOptionIdFormatter>> SearchOptionen { get; }

        public string SearchKeyWord
        {
            get => _searchKeyWord;

            set
            {
                // The submit command is passed along with the value; whether the command is
                // enabled depends on this keyword being non-blank.
                HandleInput(ref _searchKeyWord, value, SubmitSearchKeyWordCommand, nameof(SearchKeyWord));
            }
        }

        public EnumViewModel<SearchTypeId, ISearchTypeIdFormatter> SelectedSearchType
        {
            get => _selectedSearchType;
            set
            {
                // Each change is saved to SettingsData so that a later instance of this page
                // preselects the same type; a null value clears the field without touching the
                // setting.
                if (Set(ref _selectedSearchType, value) && value != null)
                {
                    SettingsData.RetoureSearchType = value.EnumValue;
                }
            }
        }

        public EnumViewModel<SearchOptionId, ISearchOptionIdFormatter> SelectedSearchOption
        {
            get => _selectedSearchOption;
            set
            {
                if (Set(ref _selectedSearchOption, value) && value != null)
                {
                    SettingsData.RetoureSearchOption = value.EnumValue;
                }
            }
        }

        public override void Reset()
        {
            base.Reset();

            // An empty keyword also disables the submit command, whose check rejects blank text.
            SearchKeyWord = string.Empty;
        }

        protected override void OnAppearing(bool isPushed)
        {
            base.OnAppearing(isPushed);

            // Each appearance adds these subscriptions and the matching disappearance removes
            // them, so handlers run only while the page is shown.
            AuftragViewModel.OnSelectedItemChanged += AuftragViewModel_OnSelectedItemChanged;
            AuftragViewModel.ServiceRequest.OnSucceeded += AuftragViewModelServiceRequest_OnSucceeded;

            AuftragViewModel.ServiceRequest.OnThrewException += ExceptionHandler.HandleException;
        }

        protected override void OnDisappearing(bool isPopped)
        {
            base.OnDisappearing(isPopped);
            // Any running search is cancelled before the handlers are removed.
            AuftragViewModel.Cancel();

            AuftragViewModel.OnSelectedItemChanged -= AuftragViewModel_OnSelectedItemChanged;
            AuftragViewModel.ServiceRequest.OnSucceeded -= AuftragViewModelServiceRequest_OnSucceeded;

            AuftragViewModel.ServiceRequest.OnThrewException -= ExceptionHandler.HandleException;
        }

        protected override void HandleBluetoothInputInMainThread(string input)
        {
            SearchKeyWord = input;

            // A scan fills the keyword and searches at once; ExecuteIfCan does nothing for a blank
            // scan because the command's check rejects whitespace.
            SubmitSearchKeyWordCommand.ExecuteIfCan();
        }

        private void HandleEan128Input(string input)
        {
            // If the parsed input carries no GTIN, the keyword stays as entered; otherwise the
            // keyword is replaced by the GTIN alone.
            Ean128ValueContainer ean128 = Ean128Parser.Parse(input, false);

            if (string.IsNullOrWhiteSpace(ean128.GTIN))
            {
                return;
            }

            SearchKeyWord = ean128.GTIN;
        }

        private void AuftragViewModelServiceRequest_OnSucceeded()
        {
            ObservableRangeCollection<AuftragViewModel> list = AuftragViewModel.Items;
            // An automatic pick happens only for order searches with exactly one result; the
            // null-conditional treats a missing list as no match.
            if (list?.Count == 1 && SelectedSearchType.EnumValue == SearchTypeId.Auftrag)
            {
                ItemSelected(list[0]);
            }
        }

        private void ItemSelected(AuftragViewModel auftrag)
        {
            _retoureDomain.Auftrag = auftrag.Auftrag;
        }

        private void AuftragViewModel_OnSelectedItemChanged(AuftragViewModel auftrag)
        {
            if (auftrag != null)
            {
                ItemSelected(auftrag);
                // The selection is cleared after the order is handed over; the null guard above
                // skips the null this produces if the event is raised for it.
                AuftragViewModel.SelectedItem = null;
            }
        }

        private bool IsSubmitSearchKeyWordCommandButtonEnabled()
        {
            return !string.IsNullOrWhiteSpace(SearchKeyWord);
        }

        private void SubmitSearchKeyWord()
        {
            // SubmitInputCommand receives the keyword and a setter for it; when it returns true
            // the input counts as consumed and no search is made.
            if (SubmitInputCommand(SearchKeyWord, s => SearchKeyWord = s))
            {
                return;
            }

            // This must run before the request is filled, because it may replace SearchKeyWord
            // with the GTIN that is then sent.
            HandleEan128Input(SearchKeyWord);

            IAuftragForRetoureServiceRequest request = AuftragViewModel.ServiceListRequest;
            request.SearchKeyWord = SearchKeyWord;
            // Enum casts convert by numeric value, so SearchOptionId and InfoSearchMatch, and
            // likewise SearchTypeId and InfoSearchType, must keep matching numbers.
            request.Match = (InfoSearchMatch)SelectedSearchOption.EnumValue;
            // Example: Alles sends Artikel, Kunde and Auftrag, while Kunde sends only the
            // InfoSearchType with the same numeric value as Kunde.
            request.Types = SelectedSearchType.EnumValue == SearchTypeId.Alles
                ? new[] { InfoSearchType.Artikel, InfoSearchType.Kunde, InfoSearchType.Auftrag }
                : new[] { (InfoSearchType)SelectedSearchType.EnumValue };

            AuftragViewModel.Refresh();
        }
    }
}
