/*
 * Drives the Info search page, where a keyword is typed or scanned and a search type and match
 * option are chosen. Submitting fills the result list's SearchForTypesServiceRequest and refreshes
 * that list. A result is handed to InfoDomain as Artikel, Lagerplatz or BoxPlatz when the user
 * taps it or when the search returns exactly one item. In Artikel/Enthaelt mode, typing starts a
 * search after a 2-second pause. The chosen type and option are saved to SettingsData, and list
 * event handlers are attached only while the page is visible.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using CYLATRO.MobileApp.Shared.Core.Utils;
using CYLATRO.MobileApp.Shared.Core.ViewModel.Base;
using CYLATRO.WMS.Domain.EAN128;
using CYLATRO.WMS.MobileApp.Domain.Info;
using CYLATRO.WMS.MobileApp.Model.Info;
using CYLATRO.WMS.MobileApp.ViewModel.Base;
using CYLATRO.WMS.MobileApp.ViewModel.Components;
using CYLATRO.WMS.MobileApp.ViewModel.Generic;
using CYLATRO.WMS.MobileApp.ViewModel.Info.BaseViewModels;
using BaseViewModel = CYLATRO.MobileApp.Shared.Core.ViewModel.Base.BaseViewModel;

namespace CYLATRO.WMS.MobileApp.ViewModel.Info.Pages
{
    public class SearchViewModel : PageViewModel
    {
        /// <summary>
        /// Source for the pending delayed search; it is replaced on every keystroke that schedules
        /// one and cancelled on submit or when the page disappears.
        /// </summary>
        private CancellationTokenSource _cancellationToken;

        private string _searchKeyWord;
        private EnumViewModel<SearchTypeId, ISearchTypeIdFormatter> _selectedSearchType;
        private EnumViewModel<SearchOptionId, ISearchOptionIdFormatter> _selectedSearchOption;

        public SearchViewModel(IPageViewModelParams parameters, IInfoDomain infoDomain) : base(parameters)
        {
            InfoDomain = infoDomain ?? throw new ArgumentNullException(nameof(infoDomain));

            DoPlayReadySoundOnAppearing = true;

            Title = LocalizationProvider.Localize("Info_Title");
            SearchTitle = LocalizationProvider.Localize("Info_Search_Title");
            SubmitButtonText = LocalizationProvider.Localize("Info_Search_Submit_Button_Title");
            DesiredFocusIdentifier = "SearchKeyWord";

            // The command stays disabled while the keyword is empty or only whitespace.
            SubmitSearchKeyWordCommand = CreateCommand(SubmitSearchKeyWord, IsSubmitSearchKeyWordCommandButtonEnabled);

            SearchResultListViewModel = this.CreateSubViewModel<SearchResultListViewModel>();

            // The order of each list also sets the fallback default, because the first entry,
            // Artikel, is used when the saved type is missing.
            SearchTypes = !IsWmsLager
                ? new ObservableCollection<EnumViewModel<SearchTypeId, ISearchTypeIdFormatter>>
                {
                    this.CreateSubViewModel<EnumViewModel<SearchTypeId, ISearchTypeIdFormatter>>(SearchTypeId.Artikel),
                    this.CreateSubViewModel<EnumViewModel<SearchTypeId, ISearchTypeIdFormatter>>(SearchTypeId.LagerKommentar),
                    this.CreateSubViewModel<EnumViewModel<SearchTypeId, ISearchTypeIdFormatter>>(SearchTypeId.Alles)
                }
                : new ObservableCollection<EnumViewModel<SearchTypeId, ISearchTypeIdFormatter>>
                {
                    this.CreateSubViewModel<EnumViewModel<SearchTypeId, ISearchTypeIdFormatter>>(SearchTypeId.Artikel),
                    this.CreateSubViewModel<EnumViewModel<SearchTypeId, ISearchTypeIdFormatter>>(SearchTypeId.Box),
                    this.CreateSubViewModel<EnumViewModel<SearchTypeId, ISearchTypeIdFormatter>>(SearchTypeId.Lagerplatz),
                    this.CreateSubViewModel<EnumViewModel<SearchTypeId, ISearchTypeIdFormatter>>(SearchTypeId.Alles)
                } ;
            // A saved type that this mode does not offer, such as Box when IsWmsLager is false,
            // falls back to the first entry; the setter also clears results and writes the type
            // back to settings.
            SelectedSearchType = SearchTypes.FirstOrDefault(st => st.EnumValue == SettingsData.InfoSearchType) ?? SearchTypes.First();

            // Unlike the types, every SearchOptionId value is offered here, whatever the mode.
            SearchOptionen = GetAllEnumViewModels<SearchOptionId, ISearchOptionIdFormatter>();
            SelectedSearchOption = SearchOptionen.FirstOrDefault(so => so.EnumValue == SettingsData.InfoSearchOption) ?? SearchOptionen.First();
        }
        public SearchResultListViewModel SearchResultListViewModel { get; }

        public IInfoDomain InfoDomain { get; }
        public string SearchTitle { get; protected set; }
        public string SubmitButtonText { get; protected set; }
        public RelayCommand SubmitSearchKeyWordCommand { get; }
        public ObservableCollection<EnumViewModel<SearchTypeId, ISearchTypeIdFormatter>> SearchTypes { get; }
        public ObservableCollection<EnumViewModel<SearchOptionId, ISearchOptionIdFormatter>> SearchOptionen { get; }

        public string SearchKeyWord
        {
            get => _searchKeyWord;
            set => SetSearchKeyWord(value);
        }

        public EnumViewModel<SearchTypeId, ISearchTypeIdFormatter> SelectedSearchType
        {
            get => _selectedSearchType;
            set
            {
                // A null value is ignored; results are cleared and the setting is saved only when
                // Set reports a real change.
                if (value != null && Set(ref _selectedSearchType, value))
                {
                    SearchResultListViewModel.Items.Clear(); // clear search results, because they might invalid
                    SearchResultListViewModel.FilteredItems.Clear();
                    SettingsData.InfoSearchType = value.EnumValue;
                }
            }
        }
        public EnumViewModel<SearchOptionId, ISearchOptionIdFormatter> SelectedSearchOption
        {
            get => _selectedSearchOption;
            set
            {
                if (value != null && Set(ref _selectedSearchOption, value))
                {
                    SearchResultListViewModel.Items.Clear(); // clear search results, because they might invalid
                    SearchResultListViewModel.FilteredItems.Clear();
                    SettingsData.InfoSearchOption = value.EnumValue;
                }
            }
        }

        /// <summary>
        /// Serves as the CanExecute check of SubmitSearchKeyWordCommand.
        /// </summary>
        public bool IsSubmitSearchKeyWordCommandButtonEnabled()
        {
            if (string.IsNullOrWhiteSpace(SearchKeyWord))
            {
                return false;
            }

            return true;
        }

        public override void Reset()
        {
            base.Reset();

            // This goes through SetSearchKeyWord, so in Artikel/Enthaelt mode it may schedule a
            // delayed submit; that submit does nothing because SubmitSearchKeyWord returns on a
            // blank keyword.
            SearchKeyWord = string.Empty;
        }

        protected override void OnAppearing(bool isPushed)
        {
            base.OnAppearing(isPushed);
            // Handlers are attached here and removed in OnDisappearing; the two lists must stay
            // symmetric, or a page that reappears would handle each event twice.
            SearchResultListViewModel.OnSelectedItemChanged += SearchResultListViewModelOnOnSelectedItemChanged;
            SearchResultListViewModel.ServiceRequest.OnSucceeded += SearchResultListViewModelServiceRequestOnOnSucceeded;
            SearchResultListViewModel.ServiceRequest.OnThrewException += ExceptionHandler.HandleException;
        }

        protected override void OnDisappearing(bool isPopped)
        {
            base.OnDisappearing(isPopped);
            // Stops both the pending delayed search and any running list request, so no result
            // reaches a hidden page.
            _cancellationToken?.Cancel();
            SearchResultListViewModel.Cancel();
            SearchResultListViewModel.OnSelectedItemChanged -= SearchResultListViewModelOnOnSelectedItemChanged;
            SearchResultListViewModel.ServiceRequest.OnSucceeded -= SearchResultListViewModelServiceRequestOnOnSucceeded;
            SearchResultListViewModel.ServiceRequest.OnThrewException -= ExceptionHandler.HandleException;
        }

        /// <summary>
        /// Scanner input replaces the keyword without scheduling the delayed search and submits at
        /// once if the command can run.
        /// </summary>
        protected override void HandleBluetoothInputInMainThread(string input)
        {
            SetSearchKeyWord(input, false);
            SubmitSearchKeyWordCommand.ExecuteIfCan();
        }

        private void SetSearchKeyWord(string value, bool startSearch = true)
        {
            // The delayed search starts only when HandleInput accepts the value, startSearch is
            // true and the mode is Artikel with Enthaelt; every other combination needs an
            // explicit submit.
            if (HandleInput(ref _searchKeyWord, value, SubmitSearchKeyWordCommand)
             && startSearch && SelectedSearchType.EnumValue == SearchTypeId.Artikel
             && SelectedSearchOption.EnumValue == SearchOptionId.Enthaelt)
            {
                SubmitSearchFromKeyboard();
            }
        }

        /// <summary>
        /// Selects the result automatically only when there is exactly one; a null list, no results
        /// or several results leave the choice to the user.
        /// </summary>
        private void SearchResultListViewModelServiceRequestOnOnSucceeded()
        {
            var data = SearchResultListViewModel.Items;
            if (data?.Count != 1)
            {
                return;
            }
            ItemSelected(data[0]);
        }

        /// <summary>
        /// Routes the item to the matching InfoDomain property by its view model type; any other
        /// type is ignored.
        /// </summary>
        private void ItemSelected(BaseViewModel viewModel)
        {
            if (viewModel is ArtikelWithZustandPreviewModel artikel)
            {
                InfoDomain.Artikel = artikel.DefinedModel;
                return;
            }

            if (viewModel is WarenLagerPlatzItemViewModel lagerplatz)
            {
                InfoDomain.Lagerplatz = lagerplatz.DefinedModel;
                return;
            }

            if(viewModel is BoxPlatzItemViewModel boxPlatz)
            {
                InfoDomain.BoxPlatz = boxPlatz.DefinedModel;
            }
        }

        private void SearchResultListViewModelOnOnSelectedItemChanged(BaseViewModel baseViewModel)
        {
            if (baseViewModel == null)
            {
                return;
            }

            ItemSelected(baseViewModel);
            // Clearing the selection lets the same row be tapped again; the null event this raises
            // is swallowed by the check above.
            SearchResultListViewModel.SelectedItem = null;
        }

        /// <summary>
        /// Works as a debounce: each call cancels the previous delay, so typing "ab" and then "abc"
        /// within 2 seconds submits only once, 2 seconds after the last keystroke.
        /// </summary>
        private void SubmitSearchFromKeyboard()
        {
            _cancellationToken?.Cancel();
            var cancellationToken = new CancellationTokenSource();
            _cancellationToken = cancellationToken;
            // When a synchronization context exists, the continuation runs on it, so the command
            // executes on the UI thread.
            var scheduler = SynchronizationContext.Current != null
                ? TaskScheduler.FromCurrentSynchronizationContext()
                : TaskScheduler.Current;

            // delay must be cancellable
            Task.Delay(2000, cancellationToken.Token).ContinueWith(_ =>
            {
                // Checks again after the delay, because the page may have disappeared, or a newer
                // keystroke or submit may have cancelled this run, before the continuation starts.
                if (!HasAppearance || cancellationToken.IsCancellationRequested)
                {
                    return;
                }
                SubmitSearchKeyWordCommand.ExecuteIfCan();
            }, cancellationToken.Token, TaskContinuationOptions.NotOnCanceled, scheduler).FireAndForget(ExceptionHandler);
        }

        private void SubmitSearchKeyWord()
        {
            if (string.IsNullOrWhiteSpace(SearchKeyWord))
            {
                return;
            }

            // When SubmitInputCommand reports that it handled the keyword itself, no search is
            // run.
            if (SubmitInputCommand(SearchKeyWord, s => SearchKeyWord = s))
            {
                return;
            }

            // Cancels the pending delayed search so the same keyword is not submitted a second
            // time after a manual or scanned submit.
            _cancellationToken?.Cancel();
            // Must run before Query is read, because a parsed GTIN replaces SearchKeyWord.
            HandleEan128Input(SearchKeyWord);
            var request = SearchResultListViewModel.SearchForTypesServiceRequest;
            request.Query = SearchKeyWord;
            // These casts map by the enums' underlying values, so SearchOptionId and
            // InfoSearchMatch must stay aligned, and so must SearchTypeId and InfoSearchType.
            request.Match = (InfoSearchMatch) SelectedSearchOption.EnumValue;
            // Alles expands to every type offered in the current mode; any other choice sends only
            // that single type.
            request.Types = SelectedSearchType.EnumValue == SearchTypeId.Alles
                ? IsWmsLager
                    ? new[] { InfoSearchType.Artikel, InfoSearchType.BoxPlatz, InfoSearchType.LagerPlatz }
                    : new[] { InfoSearchType.Artikel, InfoSearchType.LagerKommentar }
                : new[] { (InfoSearchType) SelectedSearchType.EnumValue };
            SearchResultListViewModel.Refresh();
        }

        private void HandleEan128Input(string input)
        {
            var ean128 = Ean128Parser.Parse(input, false);
            if (string.IsNullOrWhiteSpace(ean128.GTIN))
            {
                return;
            }

            // Passing false keeps this replacement from scheduling another delayed search while a
            // submit is already running.
            SetSearchKeyWord(ean128.GTIN, false);
        }
    }
}
