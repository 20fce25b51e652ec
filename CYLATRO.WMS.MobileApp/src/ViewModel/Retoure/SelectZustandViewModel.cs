/*
 * Return workflow step that chooses the condition of a returned article. The condition list
 * request is filtered by the domain's article key and reloaded on every appearance. A choice, made
 * by tapping or made automatically when exactly one condition comes back, writes the typed comment
 * and the condition into the return domain. Handlers are attached on appearing and detached on
 * disappearing.
 */
using System;
using System.Linq;
using CYLATRO.MobileApp.Shared.Core.Data.Exceptions;
using CYLATRO.WMS.MobileApp.Model.Zustand;
using CYLATRO.WMS.MobileApp.Service.Requests.Retoure;
using CYLATRO.WMS.MobileApp.ViewModel.Artikelzustand;
using CYLATRO.WMS.MobileApp.ViewModel.Base;
using CYLATRO.WMS.MobileApp.ViewModel.Components;
using CYLATRO.WMS.MobileApp.Domain.Retoure;
using CYLATRO.MobileApp.Shared.Core;

namespace CYLATRO.WMS.MobileApp.ViewModel.Retoure
{
    public class SelectZustandViewModel : PageViewModel
    {
        private readonly IRetoureDomain _retoureDomain;

        public SelectZustandViewModel(IPageViewModelParams parameters, IRetoureDomain retoureDomain) : base(parameters)
        {
            _retoureDomain = retoureDomain ?? throw new ArgumentNullException(nameof(retoureDomain));

            Title = LocalizationProvider.Localize("Retoure_SelectZustand_Title");

            CommentTitle = LocalizationProvider.Localize("Retoure_SelectZustand_Comment_Title");

            ZustandListViewModel = CreateSubViewModel<ServiceListRequestListViewModel<Zustand, ZustandViewModel, IFindZustandForRetoureByArtikel>>();
            // Uses key 0 when the domain has no article yet. Reset applies the key again, so an
            // article set later is picked up.
            ZustandListViewModel.ServiceListRequest.ArtikelId = retoureDomain.Artikel?.Key ?? 0;
            ZustandListViewModel.Title = LocalizationProvider.Localize("Retoure_SelectZustandList_Title");

            // This string matches the name of the Comment property, so focus starts in the comment
            // field.
            DesiredFocusIdentifier = "Comment";
        }

        public ServiceListRequestListViewModel<Zustand, ZustandViewModel, IFindZustandForRetoureByArtikel> ZustandListViewModel { get; set; }
        public string CommentTitle { get; }
        public string Comment { get; set; }

        public override void Reset()
        {
            base.Reset();
            ZustandListViewModel.ServiceListRequest.ArtikelId = _retoureDomain.Artikel?.Key ?? 0;
        }

        protected override void OnAppearing(bool isPushed)
        {
            base.OnAppearing(isPushed);

            ZustandListViewModel.ServiceListRequest.OnThrewException += ServiceListRequest_OnThrewException;
            ZustandListViewModel.ServiceListRequest.OnSucceeded += ServiceListRequest_OnSucceeded;
            ZustandListViewModel.OnSelectedItemChanged += ZustandListViewModel_OnSelectedItemChanged;

            // Reloads the list on every appearance, not only when it is empty.
            ZustandListViewModel.Refresh();
        }

        protected override void OnDisappearing(bool isPopped)
        {
            base.OnDisappearing(isPopped);

            // Any pending load is cancelled before the handlers are detached.
            ZustandListViewModel.Cancel();
            ZustandListViewModel.ServiceListRequest.OnThrewException -= ServiceListRequest_OnThrewException;
            ZustandListViewModel.ServiceListRequest.OnSucceeded -= ServiceListRequest_OnSucceeded;
            ZustandListViewModel.OnSelectedItemChanged -= ZustandListViewModel_OnSelectedItemChanged;
        }

        private void ZustandListViewModel_OnSelectedItemChanged(ZustandViewModel selectedZustand)
        {
            // Clearing the selection below fires this handler again with null, and this check
            // ignores that call.
            if (selectedZustand is not null)
            {
                SelectZustand(selectedZustand.DefinedModel);
                // Clearing lets the next tap, even on the same entry, count as a new selection.
                ZustandListViewModel.SelectedItem = null;
            }
        }

        private void ServiceListRequest_OnSucceeded()
        {
            var zustaende = ZustandListViewModel.ServiceListRequest.ResultList;
            // With exactly one condition the choice is made without a tap; with zero or several,
            // the user must pick one.
            if (zustaende.Count == 1)
            {
                SelectZustand(zustaende.First());
            }
        }

        private void SelectZustand(Zustand selectedReturnReason)
        {
            // The comment is copied at the moment of choosing. Later edits are not transferred,
            // and on the automatic path it may still be null.
            _retoureDomain.ZustandComment = Comment;
            _retoureDomain.ArtikelZustand = selectedReturnReason;
        }

        private void ServiceListRequest_OnThrewException(Exception obj)
        {
            // Exact type match: only NotFoundException itself gets the warning, and anything else
            // goes to the general handler.
            if (obj.GetType() == typeof(NotFoundException))
            {
                TextBroadcastService.Broadcast(TextBroadcastType.Warning, LocalizationProvider.Localize("Retoure_SelectZustand_NoZustand"));
            }
            else
            {
                ExceptionHandler.HandleException(obj);
            }
        }
    }
}
