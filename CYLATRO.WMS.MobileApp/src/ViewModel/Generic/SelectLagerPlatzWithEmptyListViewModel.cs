using CYLATRO.MobileApp.Shared.Core.Data.Exceptions;
using CYLATRO.MobileApp.Shared.Core.Service.Requests;
using CYLATRO.WMS.MobileApp.Model;
using static CYLATRO.WMS.MobileApp.Model.Berechtigung;
using CYLATRO.WMS.MobileApp.Model.Drucken;
using CYLATRO.WMS.MobileApp.Model.WarenLagerPlatz;
using CYLATRO.WMS.MobileApp.Service.Requests;
using CYLATRO.WMS.MobileApp.Service.Requests.Wareneingang;
using CYLATRO.WMS.MobileApp.ViewModel.Base;
using CYLATRO.WMS.MobileApp.ViewModel.Components;
using CYLATRO.WMS.MobileApp.ViewModel.Wareneingang;
using System;

namespace CYLATRO.WMS.MobileApp.ViewModel.Generic
{
    /// <summary>
    /// Page view model for selecting an inventory location with a list of empty inventory locations.
    /// </summary>
    public abstract class SelectLagerPlatzWithEmptyListViewModel : SelectLagerPlatzViewModel
    {
        private string _instruction;

        /// <summary>
        /// Creates a new <see cref="SelectLagerPlatzWithEmptyListViewModel"/>.
        /// </summary>
        /// <param name="parameters">Page view model parameters.</param>
        /// <param name="selectLagerPlatz">The service request to get a <see cref="WarenLagerPlatz"/>.</param>
        /// <param name="vorlagensetTyp">Etikettendruck condition. If null, list will be empty.</param>
        /// <param name="workflowObjectIds">Optional associated workflow object IDs. Defaults to <see cref="WorkflowObjectId.SelectLagerPlatz"/> and <see cref="WorkflowObjectId.CommonSelectLagerPlatz"/>.</param>
        /// <exception cref="ArgumentNullException">Thrown if one of the parameters is null.</exception>
        protected SelectLagerPlatzWithEmptyListViewModel(IPageViewModelParams parameters,
            ILagerPlatzServiceRequest selectLagerPlatz,
            VorlagensetTyp[] vorlagensetTyp = null,
            WorkflowObjectId[] workflowObjectIds = null) : base(parameters, selectLagerPlatz, vorlagensetTyp, workflowObjectIds)
        {
            // The list of suggested empty places for the current article.
            LeerePlaetzeViewModel = CreateSubViewModel<ServiceListRequestListViewModel<EmptyWarenLagerPlatzVorschlag, LeererPlatzVorschlagViewModel, ILeerePlaetzeFuerArtikelServiceRequest>>();
            // The suggestions keep the order the service returns.
            LeerePlaetzeViewModel.ServiceListRequest.AttendSort = false;
        }

        /// <summary>
        /// Gets the empty inventory location view model.
        /// </summary>
        public ServiceListRequestListViewModel<EmptyWarenLagerPlatzVorschlag, LeererPlatzVorschlagViewModel, ILeerePlaetzeFuerArtikelServiceRequest> LeerePlaetzeViewModel { get; }

        /// <summary>
        /// Gets or sets the comment title for the transaction.
        /// </summary>
        public string CommentTitle { get; set; }

        /// <summary>
        /// Gets or sets the instruction to display.
        /// </summary>
        public string Instruction
        {
            get => _instruction;
            set => Set(ref _instruction, value);
        }

        /// <summary>
        /// Gets or sets a comment for the transaction.
        /// </summary>
        public string Comment
        {
            get => GetComment();
            set => SetComment(value);
        }

        /// <inheritdoc />
        protected override void OnAppearing(bool isPushed)
        {
            base.OnAppearing(isPushed);

            LeerePlaetzeViewModel.ServiceListRequest.OnThrewException += HandleInfoListException;
            // The article id is read each time the page appears, because it can change between
            // appearances.
            LeerePlaetzeViewModel.ServiceListRequest.ArtikelId = GetCurrentArtikelId();

            // A hidden list is not loaded, which saves a request that no one would see.
            if (LeerePlaetzeViewModel.IsVisible)
            {
                LeerePlaetzeViewModel.Refresh();
            }

            LeerePlaetzeViewModel.OnSelectedItemChanged += PlaetzeViewModel_OnSelectedItemChanged;
        }

        /// <inheritdoc />
        protected override void OnDisappearing(bool isPopped)
        {
            base.OnDisappearing(isPopped);

            // Pending loads are cancelled before the handlers are removed, so late results do not
            // reach this page.
            LeerePlaetzeViewModel.Cancel();
            LeerePlaetzeViewModel.ServiceListRequest.OnThrewException -= HandleInfoListException;
            LeerePlaetzeViewModel.OnSelectedItemChanged -= PlaetzeViewModel_OnSelectedItemChanged;
        }

        /// <summary>
        /// Handles the thrown exceptions of the ServiceListRequest.
        /// NotFound will be ignored, all other exceptions will be sent to the exception handler.
        /// </summary>
        /// <param name="e">Thrown exception.</param>
        protected void HandleInfoListException(Exception e)
        {
            // NotFound only means there are no empty places. The list stays empty without an error
            // message. The type check is exact.
            if (e.GetType() != typeof(NotFoundException))
            {
                ExceptionHandler.HandleException(e);
            }
        }

        /// <summary>
        /// Selected item changed callback.
        /// </summary>
        /// <param name="lagerplatz">Changed <see cref="PlatzVorschlagViewModel"/>.</param>
        protected void PlaetzeViewModel_OnSelectedItemChanged(PlatzVorschlagViewModel lagerplatz)
        {
            // Clearing the selection fires this callback with null, and that case must be ignored.
            if (lagerplatz?.Platz == null)
            {
                return;
            }

            // Touch selection needs both the user option and the SelectPlatzByTouch right.
            // Otherwise a tap only clears the selection.
            var usesTouch = UserStateViewModel?.UserState?.Options?.IstSelectPlatzByTouch == true;
            
            if (usesTouch && UserStateViewModel?.UserState?.HasRight(MobileRechtKey.SelectPlatzByTouch) == true)
            {
                ArtikelOrLagerPlatz = lagerplatz.Platz.Name;
            }

            // The selection is always cleared, so tapping the same place again raises the event
            // again.
            UnsetSelectedListItem();
        }

        /// <summary>
        /// Unsets the currently selected item in the list.
        /// This should be overridden for view models of derived instances.
        /// </summary>
        protected virtual void UnsetSelectedListItem()
        {
            LeerePlaetzeViewModel.SelectedItem = null;
        }

        /// <summary>
        /// Abstract GetArtikelId function.
        /// </summary>
        /// <returns>Current article id.</returns>
        protected abstract int GetCurrentArtikelId();

        /// <summary>
        /// Abstract getter for the comment.
        /// </summary>
        /// <returns>string comment.</returns>
        protected abstract string GetComment();

        /// <summary>
        /// Abstract setter for the comment.
        /// </summary>
        /// <param name="value">comment to add</param>
        protected abstract void SetComment(string value);
    }
}
