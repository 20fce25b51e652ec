/*
 * Wraps one image for display and exposes it both as Image and as the generic Model. Its command
 * opens the image's information page through the application controller.
 */
namespace CYLATRO.WMS.MobileApp.ViewModel.Info.BaseViewModels
{
    using CYLATRO.MobileApp.Shared.Core.ViewModel.Base;
    using CYLATRO.WMS.MobileApp.ViewModel.Base;
    using CYLATRO.WMS.MobileApp.Core;
    using CYLATRO.WMS.MobileApp.Model.Image;
    using System;

    public class ImageViewModel : CYLATRO.WMS.MobileApp.ViewModel.Base.BaseViewModel
    {
        private readonly IApplicationController _applicationController;

        public ImageViewModel(
            IPageViewModelParams parameters,
            IApplicationController applicationController,
            Image image)
            : base(parameters)
        {
            // Both the controller and the image are required; a null throws during construction,
            // so ShowImage never works with a null image.
            this._applicationController = applicationController ?? throw new ArgumentNullException(nameof(applicationController));
            this.Image = image ?? throw new ArgumentNullException(nameof(image));

            this.Model = image;

            this.ImageDetailCommand = this.CreateCommand(this.ShowImage, nameof(this.ImageDetailCommand));
        }

        public Image Image { get; }

        public RelayCommand ImageDetailCommand { get; set; }

        private void ShowImage()
        {
            this._applicationController.ShowImageInformationen(this.Image);
        }
    }
}
