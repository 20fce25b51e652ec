/*
 * Shows one article as a group header, with its storage entries as child items sorted by place
 * name. The constructor subscribes to the article's PropertyChanged and starts the preview image
 * load without awaiting it, sending failures to ExceptionHandler. It then sets the header and
 * detail texts and builds the children. Because the subscription comes before the load starts, any
 * later Bild change reaches the handler, which passes the new image flag to each child.
 */
using System;
using System.ComponentModel;
using System.Linq;
using CYLATRO.MobileApp.Shared.Core.Utils;
using CYLATRO.MobileApp.Shared.Core.ViewModel.Base;
using CYLATRO.WMS.MobileApp.Model.Artikel;
using CYLATRO.WMS.MobileApp.Model.Image;
using CYLATRO.WMS.MobileApp.Service;
using CYLATRO.WMS.MobileApp.Utils;

namespace CYLATRO.WMS.MobileApp.ViewModel.Wareneingang
{
    public class EingelagerterArtikelViewModel : ListGroupHeaderViewModel<ArtikelEinlagerungInfoViewModel>
    {
        private string _mengeAktuellText;

        public EingelagerterArtikelViewModel(CYLATRO.WMS.MobileApp.ViewModel.Base.IBaseViewModelParams parameters, ArtikelMitEinlagerungen artikel, IImageProvider imageProvider)
            : base(parameters)
        {
            Artikel = artikel ?? throw new ArgumentNullException(nameof(artikel));
            Model = artikel;

            artikel.PropertyChanged += ArtikelOnPropertyChanged;

            imageProvider.LoadVorschauBildAsync(Artikel, ImageSize.Preview).FireAndForget(ExceptionHandler);

            SetTitleText();
            DetailText = $"{Artikel.Barcode} {Artikel.Nummer}";
            UpdateItems();
        }

        public ArtikelMitEinlagerungen Artikel { get; }

        public string DetailText { get; }

        public string MengeAktuellText
        {
            get => _mengeAktuellText;
            set => Set(ref _mengeAktuellText, value);
        }

        public override void UpdateItems()
        {
            // Every call creates fresh child view models sorted with AlphanumComparator, so
            // earlier children and their HasArtikelImage values are replaced rather than updated.
            var newItems = Artikel.Children.OrderBy(i => i.LagerPlatzName, new AlphanumComparator()).Select(CreateViewModel<ArtikelEinlagerungInfoViewModel>).ToList();

            SetItems(newItems);
        }

        /// <summary>
        /// Recomputes the header from the current Stueckzahl and MengeAktuell. The property setter
        /// notifies, so calling this again after quantities change refreshes the view.
        /// </summary>
        public void SetTitleText()
        {
            var anzahlAktuell = MengenUtils.GetAnzahl(Artikel.Stueckzahl, Artikel.MengeAktuell);
            MengeAktuellText = LocalizationProvider.Localize("Wareneingang_SelectArtikel_EingelagerterArtikel_MengeAktuellText", MengeFormatter.FormatMenge(anzahlAktuell), Artikel.Name);
        }

        private void ArtikelOnPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only a Bild change matters here, and every other property change is ignored.
            if (e.PropertyName != nameof(Artikel.Bild))
            {
                return;
            }

            // This touches only the children from the last UpdateItems call, while children built
            // later read the flag in their own constructor.
            foreach (var childViewModel in Items)
            {
                childViewModel.HasArtikelImage = Artikel.Bild != null;
            }
        }
    }
}
