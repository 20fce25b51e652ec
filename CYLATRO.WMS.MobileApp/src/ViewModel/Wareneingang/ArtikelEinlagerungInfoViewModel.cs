/*
 * Wraps one stored-article entry for display and builds all of its texts once in the constructor:
 * a localized storage-place label, two localized prepositions, the target warehouse name and the
 * current quantity followed by " x". Only the image flag changes later. It is set through Set so
 * bound views are notified, and EingelagerterArtikelViewModel sets it on each child when its
 * article's Bild property changes.
 */
using System;
using CYLATRO.WMS.MobileApp.Model.Artikel;
using CYLATRO.WMS.MobileApp.Utils;
using CYLATRO.WMS.MobileApp.ViewModel.Base;

namespace CYLATRO.WMS.MobileApp.ViewModel.Wareneingang
{
    public class ArtikelEinlagerungInfoViewModel : BaseViewModel
    {
        private bool _hasArtikelImage;

        public ArtikelEinlagerungInfoViewModel(IBaseViewModelParams parameters, ArtikelEinlagerungInfo einlagerungInfo)
            : base(parameters)
        {
            EinlagerungInfo = einlagerungInfo ?? throw new ArgumentNullException(nameof(einlagerungInfo));
            Model = einlagerungInfo;

            // A null or empty place name gives an empty string instead of a localized label with a
            // blank name.
            DestinationLagerplatz = string.IsNullOrEmpty(EinlagerungInfo.LagerPlatzName)
                                  ? string.Empty
                                  : LocalizationProvider.Localize("Wareneingang_SelectArtikel_ArtikelEinlagerungInfo_Lagerplatz", EinlagerungInfo.LagerPlatzName);
            PraepositionLagerplatz = LocalizationProvider.Localize("Wareneingang_SelectArtikel_ArtikelEinlagerungInfo_PraepositionLagerplatz");
            PraepositionLager = LocalizationProvider.Localize("Wareneingang_SelectArtikel_ArtikelEinlagerungInfo_PraepositionDifferentLager");
            DestinationLager = EinlagerungInfo.EingelagertesWarenLagerName;
            // The count comes from the piece count and the current quantity, and is then formatted
            // and suffixed, giving "<formatted count> x".
            var anzahlAktuell = MengenUtils.GetAnzahl(EinlagerungInfo.Stueckzahl, EinlagerungInfo.MengeAktuell);
            MengeAktuellText = MengeFormatter.FormatMenge(anzahlAktuell) + " x";

            // The null-conditional access means a missing Artikel does not throw and simply counts
            // as having no image.
            HasArtikelImage = EinlagerungInfo.Artikel?.Bild != null;
        }

        public ArtikelEinlagerungInfo EinlagerungInfo { get; }

        public string MengeAktuellText { get; }

        public string PraepositionLagerplatz { get; }

        public string DestinationLagerplatz { get; }

        public string PraepositionLager { get; }

        public string DestinationLager { get; }

        public bool HasArtikelImage
        {
            get => _hasArtikelImage;
            set => Set(ref _hasArtikelImage, value);
        }
    }
}
