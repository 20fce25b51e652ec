/*
 * Shows the articles stored in one box place as a list page, filled by an artikel-in-box service
 * request keyed by the selected box. Setting SelectedBox retitles the list. When the page is
 * pushed, the box's Key is written to the request's PlatzId, and the list sub-view-model created
 * over that same request shows its results. While the page is visible it listens to the request's
 * exceptions and to the list's selection changes, and selecting an article opens its information
 * page through the application controller. Assigning DoneAction rebuilds DoneCommand around the
 * new action.
 */
#region Usings

using System;
using CYLATRO.MobileApp.Shared.Core.Data.Exceptions;
using CYLATRO.MobileApp.Shared.Core.ViewModel.Base;
using CYLATRO.MobileApp.Shared.Core.ViewModel.Components;
using CYLATRO.WMS.MobileApp.Core;
using CYLATRO.WMS.MobileApp.Domain.RollendeKommissionierung;
using CYLATRO.WMS.MobileApp.Model.Artikel;
using CYLATRO.WMS.MobileApp.Model.BoxPlatz;
using CYLATRO.WMS.MobileApp.Service.Requests;
using CYLATRO.WMS.MobileApp.ViewModel.Base;
using CYLATRO.WMS.MobileApp.ViewModel.Base.Formatter;
using CYLATRO.WMS.MobileApp.ViewModel.Generic;

#endregion

namespace CYLATRO.WMS.MobileApp.ViewModel.RollendeKommissionierung
{
    public class ArtikelInBoxViewModel : PageViewModel
    {
        #region Constructors

        /// <summary>
        /// Used only to open the article information page when an article in the list is selected.
        /// </summary>
        private readonly IApplicationController _applicationController;

        public ArtikelInBoxViewModel(IPageViewModelParams parameters,
            IRollendeKommissionierung rollendeKommissionierung,
            IGetAllArtikelInBoxServiceRequest artikelInBoxServiceRequest,
            IApplicationController applicationController)
            : base(parameters)
        {
            _applicationController = applicationController ??
                                     throw new ArgumentNullException(nameof(applicationController));
            RollendeKommissionierung = rollendeKommissionierung ??
                                       throw new ArgumentNullException(nameof(rollendeKommissionierung));

            ArtikelInBoxServiceRequest = artikelInBoxServiceRequest ??
                                         throw new ArgumentNullException(nameof(artikelInBoxServiceRequest));

            Title = LocalizationProvider.Localize("Kommissionierung_ArtikelInBox_Title");

            // The list is built over the same request object stored in ArtikelInBoxServiceRequest,
            // so setting PlatzId later on that property changes the list's source.
            ArtikelListViewModel =
                CreateSubViewModel<ServiceRequestItemViewModelListViewModel<ArtikelInBox, ArtikelInBoxPreviewModel>>(
                    artikelInBoxServiceRequest);
        }
        #endregion

        #region Properties

        public IRollendeKommissionierung RollendeKommissionierung { get; }

        /// <summary>
        /// The setter is private and is only called from DoneAction, so this stays null until
        /// DoneAction is assigned.
        /// </summary>
        public RelayCommand DoneCommand { get; private set; }


        public IGetAllArtikelInBoxServiceRequest ArtikelInBoxServiceRequest { get; }

        public ServiceRequestItemViewModelListViewModel<ArtikelInBox, ArtikelInBoxPreviewModel>
            ArtikelListViewModel
        { get; }

        public string DoneButtonTitle { get; set; }

        public string DoneButtonIconName { get; set; }

        private BoxPlatz _selectedBox;
        private Action _doneAction;

        public BoxPlatz SelectedBox
        {
            get => _selectedBox;
            set
            {
                // Only a differing value updates the list title; assigning the same box again
                // leaves the title untouched.
                if (!Equals(_selectedBox, value))
                {
                    _selectedBox = value;

                    // The instruction text is formatted with the box's BoxPlatzId, not its Key, so
                    // a box shown as B12 puts B12 into the title.
                    ArtikelListViewModel.Title = 
                        LocalizationProvider.Localize("Kommissionierung_ArtikelInBox_Instruction", SelectedBox.BoxPlatzId);
                }
            }
        }


        public Action DoneAction
        {
            get => _doneAction;
            set
            {
                _doneAction = value;
                // Each assignment creates a fresh command wrapping the action just stored; the
                // getter read here returns that new value.
                DoneCommand = CreateCommand(DoneAction, nameof(DoneCommand));
            }
        }
        #endregion


        protected override void OnAppearing(bool isPushed)
        {
            base.OnAppearing(isPushed);

            // These handlers are attached on every appearance and removed in OnDisappearing, so
            // keeping the two lists symmetric stops a page that appears repeatedly from stacking
            // duplicate handlers.
            ArtikelInBoxServiceRequest.OnThrewException += OnArtikelListThrewException;
            ArtikelListViewModel.OnSelectedItemChanged += OnSelectedArtikelChanged;

            // Only a fresh push sets the request key; returning to this page from one above keeps
            // the PlatzId already set.
            if (isPushed)
            {
                RefreshArtikelLists();
            }
        }

        protected override void OnDisappearing(bool isPopped)
        {
            base.OnDisappearing(isPopped);

            ArtikelInBoxServiceRequest.OnThrewException -= OnArtikelListThrewException;
            ArtikelListViewModel.OnSelectedItemChanged -= OnSelectedArtikelChanged;
        }

        #region Methods

        private void RefreshArtikelLists()
        {
            // Without a selected box nothing is written and the request keeps any PlatzId it had
            // before.
            if (SelectedBox == null)
            {
                return;
            }

            var box = SelectedBox;
            // The request is keyed by the box's Key, while the title uses its BoxPlatzId.
            ArtikelInBoxServiceRequest.PlatzId = box.Key;
        }
        #endregion
        private void OnSelectedArtikelChanged(ArtikelInBoxPreviewModel artikelInBoxPreviewModel)
        {
            // A null item arrives when the selection is cleared; nothing is opened then.
            if (artikelInBoxPreviewModel == null)
            {
                return;
            }

            _applicationController.ShowArtikelInformationen(artikelInBoxPreviewModel.DefinedModel);
        }

        private void OnArtikelListThrewException(Exception e)
        {
            // The exact type is compared, so only a NotFoundException itself is ignored silently
            // and leaves the list without an error message; subclasses and every other exception
            // go to the general handler.
            if (e.GetType() == typeof(NotFoundException))
            {
                return;
            }

            ExceptionHandler.HandleException(e);
        }
    }
}
