/*
 * Lets the user choose a return reason and enter a comment, then stores both in the shared return
 * domain. Each appearance subscribes to the reason list and loads it; each disappearance cancels
 * the load and unsubscribes. A reason is taken either when a row is tapped or automatically when
 * the service returns exactly one reason. A not-found response is shown as a message instead of
 * being passed to the general exception handler.
 */
using System;
using System.Linq;
using CYLATRO.MobileApp.Shared.Core;
using CYLATRO.MobileApp.Shared.Core.Data.Exceptions;
using CYLATRO.MobileApp.Shared.Core.Model;
using CYLATRO.MobileApp.Shared.Core.ViewModel.Components;
using CYLATRO.WMS.MobileApp.Domain.Retoure;
using CYLATRO.WMS.MobileApp.Service.Requests.Retoure;
using CYLATRO.WMS.MobileApp.ViewModel.Base;
using CYLATRO.WMS.MobileApp.ViewModel.Components;

namespace CYLATRO.WMS.MobileApp.ViewModel.Retoure
{
    public class SelectReturnReasonViewModel : PageViewModel
    {
        private readonly IRetoureDomain _retoureDomain;

        public SelectReturnReasonViewModel(IPageViewModelParams parameters, IRetoureDomain retoureDomain) : base(parameters)
        {
            _retoureDomain = retoureDomain ?? throw new ArgumentNullException(nameof(retoureDomain));

            Title = LocalizationProvider.Localize("Retoure_SelectReturnReason_Title");
            CommentTitle = LocalizationProvider.Localize("Retoure_SelectReturnReason_Comment_Title");

            ReturnReasonListView = CreateSubViewModel<ServiceListRequestListViewModel<Model.Zustand.ReturnReason, ReturnReasonViewModel, IFindReturnReasonServiceRequest>>();
            ReturnReasonListView.Title = LocalizationProvider.Localize("Retoure_SelectReturnReasonList_Title");
            // Focus starts on the comment so it can be typed before a reason is picked.
            DesiredFocusIdentifier = nameof(Comment);
        }

        public ServiceListRequestListViewModel<Model.Zustand.ReturnReason, ReturnReasonViewModel, IFindReturnReasonServiceRequest> ReturnReasonListView { get; set; }

        public string CommentTitle { get; }

        public string Comment { get; set; }

        protected override void OnAppearing(bool isPushed)
        {
            base.OnAppearing(isPushed);

            ReturnReasonListView.OnSelectedItemChanged += ZustandListViewModel_OnSelectedItemChanged;
            ReturnReasonListView.ServiceListRequest.OnThrewException += ServiceListRequest_OnThrewException;
            ReturnReasonListView.ServiceListRequest.OnSucceeded += ServiceListRequest_OnSucceeded;

            // Reasons are loaded on every appearance, after the handlers are attached so that the
            // result and any failure reach them.
            ReturnReasonListView.Refresh();
        }

        protected override void OnDisappearing(bool isPopped)
        {
            base.OnDisappearing(isPopped);
            // Any running load is cancelled before the handlers are removed.
            ReturnReasonListView.Cancel();

            ReturnReasonListView.OnSelectedItemChanged -= ZustandListViewModel_OnSelectedItemChanged;
            ReturnReasonListView.ServiceListRequest.OnThrewException -= ServiceListRequest_OnThrewException;
            ReturnReasonListView.ServiceListRequest.OnSucceeded -= ServiceListRequest_OnSucceeded;
        }

        private void ZustandListViewModel_OnSelectedItemChanged(ReturnReasonViewModel selectedReturnReason)
        {
            if (selectedReturnReason != null)
            {
                SelectReturnReason(selectedReturnReason.DefinedModel);
                // The selection is cleared after use; the null check above skips the null this
                // produces if the event is raised for it.
                ReturnReasonListView.SelectedItem = null;
            }
        }

        private void ServiceListRequest_OnSucceeded()
        {
            ObservableRangeCollection<Model.Zustand.ReturnReason> returnReasons = ReturnReasonListView.ServiceListRequest.ResultList;
            // With a single reason there is nothing to choose, so it is taken directly, together
            // with whatever comment has been typed when the load finishes.
            if (returnReasons.Count == 1)
            {
                SelectReturnReason(returnReasons.First());
            }
        }

        private void SelectReturnReason(Model.Zustand.ReturnReason selectedReturnReason)
        {
            // The comment is copied only at the moment of selection; later edits to Comment do not
            // reach the domain.
            _retoureDomain.ReturnReasonComment = Comment;
            _retoureDomain.ReturnReason = selectedReturnReason;
        }

        private void ServiceListRequest_OnThrewException(Exception obj)
        {
            // The types are compared exactly, so only NotFoundException itself, not a type derived
            // from it, becomes the no-reasons message.
            if (obj.GetType() == typeof(NotFoundException))
            {
                TextBroadcastService.Broadcast(TextBroadcastType.Negative, LocalizationProvider.Localize("Retoure_SelectReturnReason_NoReturnReason"));
                return;
            }

            ExceptionHandler.HandleException(obj);
        }
    }
}
