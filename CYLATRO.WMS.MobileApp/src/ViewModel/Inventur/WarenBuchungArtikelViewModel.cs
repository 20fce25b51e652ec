/*
 * Presents one inventory article row, with a title, a details line and an optional picture built
 * from the wrapped ArtikelInventur. Plain articles, and default MHD/charge articles, show the
 * amount in the title and barcode and number in the details. Other MHD or charge articles show the
 * amount together with charge, MHD and subset dimensions in the details and get an empty title.
 * Changes to the model's picture or amounts update only the affected texts. The model subscription
 * made in the constructor is removed in Dispose.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using CYLATRO.WMS.MobileApp.Model.Artikel;
using CYLATRO.WMS.MobileApp.Model.Image;
using CYLATRO.WMS.MobileApp.Service;
using CYLATRO.WMS.MobileApp.Utils;
using CYLATRO.WMS.MobileApp.ViewModel.Base;
using CYLATRO.WMS.MobileApp.ViewModel.Generic;

namespace CYLATRO.WMS.MobileApp.ViewModel.Inventur
{
    public class WarenBuchungArtikelViewModel : ArtikelPreviewModel<ArtikelInventur>
    {
        private string _errorText;

        public WarenBuchungArtikelViewModel(IBaseViewModelParams parameters, ArtikelInventur buchungArtikel, IImageProvider imageProvider)
            : base(parameters, imageProvider, buchungArtikel)
        {
            // Both texts are computed before subscribing, so the row is complete even if the model
            // never changes.
            UpdateTitle();
            UpdateDetails();
            DefinedModel.PropertyChanged += Artikel_OnPropertyChanged;
        }

        public string ErrorText
        {
            get => _errorText;
            set => Set(ref _errorText, value);
        }

        public bool InvGezaehlt => DefinedModel.InvGezaehlt;
        
        /// <summary>
        /// The picture is shown only for default articles whose details text is non-empty.
        /// </summary>
        public Image ArtikelBild => IsArtikelBildVisible ? DefinedModel.Bild : null;

        /// <summary>
        /// True for articles without charge or MHD, and for default MHD/charge articles.
        /// </summary>
        public bool IsDefaultArtikel => !DefinedModel.IsChargeOrMhdArtikel() || DefinedModel.IsDefaultMhdChargeArtikel();

        public bool IsArtikelBildVisible => !string.IsNullOrEmpty(Details) && IsDefaultArtikel;
        
        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
            DefinedModel.PropertyChanged -= Artikel_OnPropertyChanged;
        }

        protected override string GetTitle()
        {
            // Non-default articles, or a missing formatter, give an empty title. Example: amounts
            // 3 of 5 with factor 10 give "3/5 x Name (10)".
            if (IsDefaultArtikel && MengeFormatter != null)
            {
                var artikelName = DefinedModel.Name;
                // A factor equal to 1 is left out of the name.
                var formattedSubname = MengenUtils.IsMengeEqualTo(DefinedModel.Faktor, 1)
                    ? artikelName
                    : $"{artikelName} ({MengeFormatter.FormatMenge(DefinedModel.Faktor)})";
                return $"{GetMenge()} x {formattedSubname}";
            }

            return string.Empty;
        }

        /// <summary>
        /// The details parts are joined with single spaces. For a non-default charge article this
        /// reads like "3/5 x" followed by the localized charge and MHD texts. Empty barcode or
        /// number values are skipped.
        /// </summary>
        protected override string GetDetails()
        {
            var details = new List<string>();
            if (IsDefaultArtikel)
            {
                AddStringToList(DefinedModel.Barcode, details);
                AddStringToList(DefinedModel.Nummer, details);
            }
            else if (MengeFormatter != null)
            {
                details.Add(GetMenge());
                details.Add("x");
                if (DefinedModel.IsChargeArtikel)
                {
                    var chargeNummer = LocalizationProvider.Localize("ArtikelEingabe_MhdChargeCombination_Charge", DefinedModel.ChargeNummer);
                    details.Add(chargeNummer);
                }

                if (DefinedModel.IsMhdArtikel)
                {
                    var mhdText = LocalizationProvider.Localize("ArtikelEingabe_MhdChargeCombination_Mhd", DateTimeFormatter.ToShortDate(DefinedModel.Mhd));
                    details.Add(mhdText);
                }

                if (DefinedModel.IsTeilmengenArtikel && !string.IsNullOrEmpty(DefinedModel.SubsetDimensionen))
                    details.Add(DefinedModel.SubsetDimensionen);
            }

            return string.Join(" ", details);
        }

        private string GetMenge()
        {
            string menge = MengeFormatter.FormatMenge(DefinedModel.MengeAktuell);
            // A negative target amount means there is no target, so only the current amount is
            // shown (for example "3" instead of "3/5").
            if (DefinedModel.MengeSoll < 0)
                return menge;

            var mengeSoll = MengeFormatter.FormatMenge(DefinedModel.MengeSoll);
            return $"{menge}/{mengeSoll}";
        }

        private void Artikel_OnPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == nameof(ArtikelInventur.Bild))
            {
                OnPropertyChanged(nameof(ArtikelBild));
            }
            else if (e.PropertyName == nameof(ArtikelInventur.MengeAktuell) ||
                     e.PropertyName == nameof(ArtikelInventur.MengeSoll))
            {
                // Only the text that contains the amount is rebuilt: the title for default
                // articles, the details for the others.
                if (IsDefaultArtikel)
                    UpdateTitle();
                else
                    UpdateDetails();
            }
        }

        private void AddStringToList(string text, ICollection<string> list)
        {
            if (!string.IsNullOrEmpty(text))
                list.Add(text);
        }
    }
}
