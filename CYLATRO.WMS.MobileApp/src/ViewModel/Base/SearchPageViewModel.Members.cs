/*
 * Declares the bindable state of an abstract search page: instruction, placeholder and button
 * texts, whether the search box is shown, and a submit command. The setters are protected, so only
 * derived pages change these texts, and each one passes its backing field to the base class's Set.
 */
using CYLATRO.MobileApp.Shared.Core.ViewModel.Base;

namespace CYLATRO.WMS.MobileApp.ViewModel.Base
{
    /// <summary>
    /// Fields, texts and the submit command of the search page; the page-specific search is done by
    /// <see cref="SubmitSearchText(string)" />.
    /// </summary>
    public abstract partial class SearchPageViewModel
    {
        private string _searchText;
        private string _instruction;
        private string _placeholderText;
        private string _submitButtonText;
        private bool _isSearchBoxVisilble;

        /// <summary>
        /// Get-only, so the command is assigned once during construction and the same instance
        /// stays bound for the life of the view model.
        /// </summary>
        public RelayCommand SubmitSearchCommand { get; }

        public string Instruction
        {
            get => _instruction;
            protected set => Set(ref _instruction, value);
        }

        public string PlaceholderText
        {
            get => _placeholderText;
            protected set => Set(ref _placeholderText, value);
        }

        public string SubmitButtonText
        {
            get => _submitButtonText;
            protected set => Set(ref _submitButtonText, value);
        }

        public bool IsSearchBoxVisilble
        {
            get => _isSearchBoxVisilble;
            protected set => Set(ref _isSearchBoxVisilble, value);
        }

        /// <summary>
        /// Derived pages implement the actual search here. The text arrives as a parameter instead
        /// of being read from _searchText.
        /// </summary>
        protected abstract void SubmitSearchText(string text);
    }
}
