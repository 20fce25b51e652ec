/*
 * Shows a list of article images, with an optional trailing placeholder entry for adding a photo.
 * The override of SetItems appends that placeholder whenever IsAddPhotoSupported is true. AddImage
 * inserts a new image in front of the last entry. A failing service request replaces the list with
 * an empty one, which still gets the placeholder. The exception handler is attached in OnAppearing
 * and detached in OnDisappearing.
 */
using System;
using System.Collections.Generic;
using CYLATRO.WMS.MobileApp.Model.Image;
using CYLATRO.WMS.MobileApp.Service.Requests;
using CYLATRO.WMS.MobileApp.ViewModel.Base;
using CYLATRO.WMS.MobileApp.ViewModel.Components;
using CYLATRO.WMS.MobileApp.ViewModel.Info.BaseViewModels;
using ImageViewModel = CYLATRO.WMS.MobileApp.ViewModel.Info.BaseViewModels.ImageViewModel;
using System.Linq;

namespace CYLATRO.WMS.MobileApp.ViewModel.Info.Pages
{
    public class ArtikelImageListViewModel : ServiceListRequestListViewModel<Image, ImageViewModel, IImageServiceRequest>
    {
        public ArtikelImageListViewModel(IBaseViewModelParams parameters, IImageServiceRequest serviceListRequest)
            : base(parameters, serviceListRequest)
        {
        }

        public bool IsAddPhotoSupported
        {
            get;
            set;
        }


        public override void OnAppearing()
        {
            base.OnAppearing();
            ServiceListRequest.OnThrewException += ServiceListRequest_OnThrewException;
        }

        public override void OnDisappearing()
        {
            base.OnDisappearing();
            ServiceListRequest.OnThrewException -= ServiceListRequest_OnThrewException;
        }

        public void AddImage(Image newImage)
        {
            List<ImageViewModel> images = Items.ToList();
            // With [a, b, add], Count is 3, so the new image goes to index 2, giving [a, b, new,
            // add]. When the list is empty, nothing is inserted.
            var imageVm = CreateViewModel<ImageViewModel>(newImage);
            if (images.Count > 0)
            {
                images.Insert(images.Count -1, imageVm);
                // Calls base.SetItems directly so the override does not append a second
                // placeholder to a list that already ends with one.
                base.SetItems(images);
            }
        }

        protected override void SetItems(List<ImageViewModel> newItems, bool append = false)
        {
            if (IsAddPhotoSupported)
            {
                // The placeholder is an item built from an empty Image.
                var addPhoto = CreateViewModel<ImageViewModel>(new Image());
                newItems.Add(addPhoto);
            }

            base.SetItems(newItems, append);
        }

        private void ServiceListRequest_OnThrewException(Exception obj)
        {
            // Goes through the override, so a failed load still leaves the add-photo entry when
            // that feature is on.
            SetItems(new List<ImageViewModel>());
        }
    }
}
