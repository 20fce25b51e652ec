/*
 * Shows one Image under a localized title. The Image is assigned from outside, and the view is
 * notified through Set.
 */
using CYLATRO.WMS.MobileApp.Model.Image;
using CYLATRO.WMS.MobileApp.ViewModel.Base;

namespace CYLATRO.WMS.MobileApp.ViewModel.Info.Pages
{
    public class ImageViewModel : PageViewModel
    {
        private Image _image;

        public ImageViewModel(IPageViewModelParams parameters)
            : base(parameters)
        {
            Title = LocalizationProvider.Localize("Info_Image_Title");
        }

        public Image Image
        {
            get => _image;
            set => Set(ref _image, value);
        }
    }
}
