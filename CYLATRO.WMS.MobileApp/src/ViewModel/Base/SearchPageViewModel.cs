/*
 * Base class for pages driven by one search field that can be typed or scanned. The constructor
 * uses the platform and a setting to decide whether the search box is visible and which control
 * gets focus. It also builds SubmitSearchCommand, which is enabled only while SearchText has
 * non-blank content. On submit, the text first goes to SubmitInputCommand; only if that reports it
 * was not handled does the SubmitSearchText(string) overload, supplied by derived pages, receive
 * it.
 */
using CYLATRO.MobileApp.Shared.Core;

namespace CYLATRO.WMS.MobileApp.ViewModel.Base
{
    public abstract partial class SearchPageViewModel: PageViewModel
    {
        #region Constructors

        protected SearchPageViewModel(IPageViewModelParams parameters, IApplicationInfo applicationInfo) :
            base(parameters)
        {
            // On Android with the search box turned off in settings, the box is hidden and focus
            // goes to "Search"; every other case shows the box and focuses "SearchText".
            if (applicationInfo.GetPlatform() == "Android" && !SettingsData.SearchBoxEnabled)
            {
                IsSearchBoxVisilble = false;
                DesiredFocusIdentifier = "Search";
            }
            else
            {
                IsSearchBoxVisilble = true;
                DesiredFocusIdentifier = "SearchText";
            }

            SubmitSearchCommand = CreateCommand(() =>
            {
                SubmitSearchText();
            }, IsSubmitIdCommandButtonEnabled, nameof(SubmitSearchCommand));

            DoPlayReadySoundOnAppearing = true;
        }

        #endregion Constructors

        #region Commands

        public string SearchText
        {
            get
            {
                return _searchText;
            }

            set
            {
                // HandleInput also receives SubmitSearchCommand, so changes to the text reach the
                // command along with the new value.
                HandleInput(ref _searchText, value, SubmitSearchCommand, nameof(SearchText));
            }
        }

        #endregion

        #region Methods

        protected override void HandleBluetoothInputInMainThread(string input)
        {
            // The scanned text is stored first, so the command's non-blank check and
            // SubmitSearchText both see the scanned value, just as with typed input.
            SearchText = input;
            SubmitSearchCommand.ExecuteIfCan(null, true);
        }

        private bool IsSubmitIdCommandButtonEnabled()
        {
            return string.IsNullOrWhiteSpace(SearchText) == false;
        }

        private void SetSearchText(string s)
        {
            SearchText = s;
        }

        private void SubmitSearchText()
        {
            // The lambda lets SubmitInputCommand write a value back into SearchText.
            var wurdeBearbeitet = SubmitInputCommand(SearchText, s => SetSearchText(s));
            if (!wurdeBearbeitet)
            {
                SubmitSearchText(SearchText);
            }
        }

        #endregion
    }
}
