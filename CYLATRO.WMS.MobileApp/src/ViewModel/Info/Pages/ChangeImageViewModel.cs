/*
 * Edits an article image. Assigning FileImage builds the display Image from its Bild. SaveChanges
 * writes the edited bytes into that same FileImage, passes it to _infoDomain.AddArtikelImage and
 * goes back one page. FileImage must therefore be set, and not null, before SaveChanges is called.
 */
using CYLATRO.MobileApp.Shared.Core.ViewModel.Components;
using CYLATRO.WMS.MobileApp.Domain.Info;
using CYLATRO.WMS.MobileApp.Model.Image;
using CYLATRO.WMS.MobileApp.ViewModel.Base;

namespace CYLATRO.WMS.MobileApp.ViewModel.Info.Pages
{
    public class ChangeImageViewModel : PageViewModel
    {
        private readonly IInfoDomain _infoDomain;
        private Image _image;
        private FileImage _fileImage;

        public ChangeImageViewModel(
            IPageViewModelParams parameters,
            IInfoDomain infoDomain)
            : base(parameters)
        {
            _infoDomain = infoDomain;
            Title = LocalizationProvider.Localize("Info_Artikel_ChangeImage_Titel");
        }

        public FileImage FileImage
        {
            get => _fileImage;
            set
            {
                // The backing field is set without change notification. Only Image notifies the
                // view, through Set.
                _fileImage = value;
                Image = new Image
                {
                    Bild = value.Bild
                };
            }
        }

        public Image Image
        {
            get => _image;
            private set => Set(ref _image, value);
        }

        public void SaveChanges(byte[] bytes)
        {
            // The FileImage is updated in place, so it carries the edited bytes when it is passed
            // to AddArtikelImage.
            _fileImage.Bild = bytes;
            _infoDomain.AddArtikelImage(_fileImage);
            NavigationService.GoBack(1);
        }
    }
}
