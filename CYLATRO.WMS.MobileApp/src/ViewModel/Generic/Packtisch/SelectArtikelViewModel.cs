/*
 * Base page for picking an article, either by typing or scanning into an article input or by
 * choosing a row from a search result list. The constructor builds both sub view models and wires
 * the search request into both. Event handlers are attached in OnAppearing and detached in
 * OnDisappearing, so they are active only while the page is shown. A chosen list row is copied
 * into the input. Changing the search option clears the results, stores the option in the settings
 * and resets the input. Subclasses decide what happens when the input finishes.
 */
using CYLATRO.MobileApp.Shared.Core.ViewModel.Components;
using CYLATRO.WMS.MobileApp.Model.Artikel;
using CYLATRO.WMS.MobileApp.Model.WarenBuchung;
using CYLATRO.WMS.MobileApp.Service.Requests;
using CYLATRO.WMS.MobileApp.ViewModel.Base;
using CYLATRO.WMS.MobileApp.ViewModel.Components;
using CYLATRO.WMS.MobileApp.ViewModel.Info.BaseViewModels;
using System;
using System.Linq;
using CYLATRO.MobileApp.Shared.Core.ViewModel.Generic;

namespace CYLATRO.WMS.MobileApp.ViewModel.Generic.Packtisch
{
    /// <summary>
    /// TArtileListViewModel is created through CreateSubViewModel with the search request as its
    /// argument.
    /// </summary>
    public abstract class SelectArtikelViewModel<TArtikel, TArtikelInfo, TArtileListViewModel> : AdditionalOptionsPage
        where TArtikel : Artikel, new()
        where TArtikelInfo : WarenBuchungArtikelInfoWithArtikelKey, new()
        where TArtileListViewModel : ServiceRequestItemViewModelListViewModel<TArtikel, PreviewModel<TArtikel>>
    {
        protected SelectArtikelViewModel(IPageViewModelParams parameters,
            IFindArtikelByArtikelSpeicherServiceRequest<TArtikel> findArtikelServiceRequest) : base(parameters, null, null)
        {
            DoPlayReadySoundOnAppearing = true;
            SearchResultListViewModel = CreateSubViewModel<TArtileListViewModel>(findArtikelServiceRequest);
            // Only Manual and Locked quantity modes are offered on this page.
            ArtikelEingabe = CreateSubViewModel<ArtikelEingabeWithSearchOptionViewModel<TArtikel, TArtikelInfo>>(null);

            ArtikelEingabe.MengenEingabeViewModel.SetAvailableMengenModes(
                MengenEingabeMode.Manual,
                MengenEingabeMode.Locked
            );

            ArtikelEingabe.IsCommentVisible = true;
            ArtikelEingabe.SearchOptionen = GetAllEnumViewModels<SearchOptionId, ISearchOptionIdFormatter>();
            // The last stored search option is restored. If none matches, the first option is
            // used, and First throws if the option list is empty.
            ArtikelEingabe.SelectedSearchOption = ArtikelEingabe.SearchOptionen.FirstOrDefault(so =>
                                                      so.EnumValue == SettingsData.BuchungSearchOption)
                                                  ?? ArtikelEingabe.SearchOptionen.First();

            // The input and the result list share one request instance.
            ArtikelEingabe.FindArtikelServiceRequest = findArtikelServiceRequest;
            DesiredFocusIdentifier = "ArtikelNummer";
        }

        public ArtikelEingabeWithSearchOptionViewModel<TArtikel, TArtikelInfo> ArtikelEingabe { get; }
        public TArtileListViewModel SearchResultListViewModel { get; }

        protected override void OnAppearing(bool isPushed)
        {
            base.OnAppearing(isPushed);
            // Subscribing here and unsubscribing in OnDisappearing keeps a page that is shown more
            // than once from stacking duplicate handlers.
            SearchResultListViewModel.OnSelectedItemChanged += SearchResultListViewModel_OnSelectedItemChanged;
            ArtikelEingabe.OnFinished += ArtikelEingabe_OnFinished;
            ArtikelEingabe.OnSearchOptionChanged += SearchOptionChanged;
        }

        protected override void OnDisappearing(bool isPopped)
        {
            base.OnDisappearing(isPopped);
            SearchResultListViewModel.OnSelectedItemChanged -= SearchResultListViewModel_OnSelectedItemChanged;
            ArtikelEingabe.OnFinished -= ArtikelEingabe_OnFinished;
            ArtikelEingabe.OnSearchOptionChanged -= SearchOptionChanged;
        }

        protected override void HandleBluetoothInputInMainThread(string input)
        {
            // Scanner input always goes to the article input, whatever control has focus.
            ArtikelEingabe.HandleBluetoothInput(input);
        }

        protected override void ArtikelEingabeViewModel_OnStoppedDueToNotDistinctArtikel(
            System.Collections.Generic.IEnumerable<Artikel> candidates, Action<Artikel> callback)
        {
        }

        /// <summary>
        /// Called with the finished booking article. Each subclass decides what to do with it, such
        /// as booking it or navigating.
        /// </summary>
        protected abstract void ArtikelEingabe_OnFinished(WarenBuchungArtikel<TArtikel, TArtikelInfo> buchungArtikel);

        protected virtual void SearchResultListViewModel_OnSelectedItemChanged(PreviewModel<TArtikel> baseViewModel)
        {
            // Also covers the null selection set at the end of this method, if the list raises the
            // event again for it.
            if (baseViewModel == null)
            {
                return;
            }

            // A new booking article is built from the row's model, so the input never edits the
            // list's own object.
            ArtikelEingabe.SetValuesFromBuchungArtikel(
                new WarenBuchungArtikel<TArtikel, TArtikelInfo>(
                    baseViewModel.DefinedModel
                ),
                false,
                true
            );

            // Clearing the selection means that picking the same row again counts as a new change.
            SearchResultListViewModel.SelectedItem = null;
        }

        private void SearchOptionChanged(SearchOptionId obj)
        {
            // The old results belonged to the previous option and would be misleading.
            SearchResultListViewModel.FilteredItems.Clear();
            // Stored so the constructor selects this option the next time the page is created.
            SettingsData.BuchungSearchOption = obj;
            ArtikelEingabe.Reset();
        }
    }
}
