/*
 * Turns one booking article into display strings for a list row: a main text of quantity and name,
 * a detail text of barcode, number, serial numbers and charge, MHD and subset data, an error text,
 * and a preview image load. Assigning BuchungArtikel recomputes all of them. After that, change
 * events from the article, its info and its serial number collection refresh only the parts they
 * affect. The handlers are attached in the constructor and removed in Dispose.
 */
using CYLATRO.MobileApp.Shared.Core.Localization;
using CYLATRO.WMS.MobileApp.Model.Artikel;
using CYLATRO.WMS.MobileApp.Model.WarenBuchung;
using CYLATRO.WMS.MobileApp.Service;
using CYLATRO.WMS.MobileApp.ViewModel.Base;
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using CYLATRO.WMS.MobileApp.Model.Seriennummer;
using CYLATRO.WMS.MobileApp.Model.Image;
using CYLATRO.MobileApp.Shared.Core.Utils;

namespace CYLATRO.WMS.MobileApp.ViewModel.Generic
{
    public abstract class WarenBuchungArtikelViewModel<TArtikel, TArtikelInfo> : BaseViewModel
        where TArtikel : Artikel
        where TArtikelInfo : WarenBuchungArtikelInfoWithArtikelKey, new()
    {
        private readonly IImageProvider _imageProvider;
        private string _text;
        private string _errorText;
        private WarenBuchungArtikel<TArtikel, TArtikelInfo> _buchungArtikel;
        private string _detailText;

        protected WarenBuchungArtikelViewModel(
            IBaseViewModelParams parameters,
            WarenBuchungArtikel<TArtikel, TArtikelInfo> buchungArtikel,
            IImageProvider imageProvider,
            IMengeFormatter mengeFormatter) : base(parameters)
        {
            _imageProvider = imageProvider ?? throw new ArgumentNullException(nameof(imageProvider));
            // Assigning through the property, not the field, runs the Update methods, so the texts
            // are filled right after construction.
            BuchungArtikel = buchungArtikel ?? throw new ArgumentNullException(nameof(buchungArtikel));

            // These handlers are attached to the instance passed to the constructor. Dispose
            // removes them from whatever BuchungArtikel holds at that time.
            BuchungArtikel.PropertyChanged += BuchungArtikel_PropertyChanged;
            BuchungArtikel.ArtikelInfo.PropertyChanged += ArtikelInfo_PropertyChanged;
            // Only info types that carry serial numbers are watched for collection changes,
            // because only those feed the detail text.
            if (BuchungArtikel.ArtikelInfo is WarenBuchungArtikelInfoWithSeriennummer seriennummerInfo)
            {
                seriennummerInfo.Seriennummern.CollectionChanged += Seriennummern_CollectionChanged;
            }
        }

        public WarenBuchungArtikel<TArtikel, TArtikelInfo> BuchungArtikel
        {
            get => _buchungArtikel;
            set
            {
                // The texts are recomputed only when Set reports an actual change.
                if (Set(ref _buchungArtikel, value))
                {
                    UpdateText();
                    UpdateDetailText();
                    UpdateErrorText();
                    UpdateBild();
                }
            }
        }

        public string Text
        {
            get => _text;
            protected set => Set(ref _text, value);
        }

        public string DetailText
        {
            get => _detailText;
            protected set => Set(ref _detailText, value);
        }

        public string ErrorText
        {
            get => _errorText;
            private set => Set(ref _errorText, value);
        }

        protected override void Dispose(bool disposing)
        {
            // The null checks keep Dispose from throwing if the article or its info has been
            // cleared.
            if (BuchungArtikel != null)
            {
                BuchungArtikel.PropertyChanged -= BuchungArtikel_PropertyChanged;
                if (BuchungArtikel.ArtikelInfo != null)
                {
                    BuchungArtikel.ArtikelInfo.PropertyChanged -= ArtikelInfo_PropertyChanged;
                    if (BuchungArtikel.ArtikelInfo is WarenBuchungArtikelInfoWithSeriennummer seriennummerInfo)
                    {
                        seriennummerInfo.Seriennummern.CollectionChanged -= Seriennummern_CollectionChanged;
                    }
                }
            }
            base.Dispose(disposing);
        }

        protected virtual void UpdateText()
        {
            var name = GetName();
            var mengenAngabe = GetMengenAngabe();
            // For example, a formatted quantity of "3" and the name "Schraube" give "3 x
            // Schraube".
            Text = $"{mengenAngabe} x {name}";
        }

        protected virtual string GetMengenAngabe()
        {
            return MengeFormatter.FormatMenge(BuchungArtikel.ArtikelInfo.Stueckzahl);
        }

        protected virtual string GetName()
        {
            // Falls back to the article number only when Name is null. An empty name is shown as
            // empty.
            return BuchungArtikel.Artikel.Name ?? BuchungArtikel.Artikel.Nummer;
        }

        /// <summary>
        /// Builds up to three lines joined by "\n": the given text, then the serial numbers joined
        /// by ", ", then charge, MHD and subset data joined by spaces. Empty parts are left out.
        /// For example, "4001 A-17" with serials S1 and S2 and a charge gives "4001 A-17", "S1, S2"
        /// and the charge text, in that order.
        /// </summary>
        protected virtual string AddChargeMhdSuffix(string text)
        {
            var list = new List<string>();
            var textList = new List<string>();
            AddStringToList(text, list);
            if (BuchungArtikel.Artikel.IsChargeArtikel)
            {
                // The charge is inserted into a localized template, so the wording comes from the
                // localization resources.
                var chargeText = LocalizationProvider.Localize("ArtikelEingabe_MhdChargeCombination_Charge",
                    BuchungArtikel.ArtikelInfo.Charge);
                textList.Add(chargeText);
            }

            if (BuchungArtikel.Artikel.IsMhdArtikel)
            {
                var mhdText = LocalizationProvider.Localize("ArtikelEingabe_MhdChargeCombination_Mhd",
                    DateTimeFormatter.ToShortDate(BuchungArtikel.ArtikelInfo.Mhd));
                textList.Add(mhdText);
            }

            // Subset dimensions are shown only for subset articles that actually have a value.
            if (BuchungArtikel.Artikel.IsTeilmengenArtikel &&
                !string.IsNullOrEmpty(BuchungArtikel.ArtikelInfo.SubsetDimensionen))
            {
                textList.Add($"{BuchungArtikel.ArtikelInfo.SubsetDimensionen}");
            }

            if (BuchungArtikel.ArtikelInfo is WarenBuchungArtikelInfoWithSeriennummer seriennummernInfo)
            {
                // The null-conditional count also covers a null collection.
                if ((seriennummernInfo.Seriennummern?.Count ?? 0) > 0)
                {
                    var seriennummernAsString = string.Join(", ",
                        seriennummernInfo.Seriennummern.Select(s => s.Nummer));
                    list.Add(seriennummernAsString);
                }
            }

            // If no charge, MHD or subset part was added, the joined string is empty and
            // AddStringToList skips it, so no blank line appears.
            AddStringToList(string.Join(" ", textList), list);
            return string.Join("\n", list);
        }

        protected virtual void UpdateDetailText()
        {
            var list = new List<string>();
            // Barcode and number are joined by a space, and a missing one is skipped. For example,
            // barcode "4001" and number "A-17" give "4001 A-17".
            AddStringToList(BuchungArtikel.Artikel.Barcode, list);
            AddStringToList(BuchungArtikel.Artikel.Nummer, list);

            DetailText = AddChargeMhdSuffix(string.Join(" ", list));
        }

        protected virtual void UpdateBild()
        {
            // The load is not awaited, and any exception goes to ExceptionHandler instead of the
            // caller.
            _imageProvider.LoadVorschauBildAsync(BuchungArtikel.Artikel, ImageSize.Preview).FireAndForget(ExceptionHandler);
        }

        private void UpdateErrorText()
        {
            ErrorText = BuchungArtikel.ErrorText;
        }

        private void ArtikelInfo_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Every property change on the info recomputes both texts, whichever property changed.
            UpdateText();
            UpdateDetailText();
        }

        private void Seriennummern_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // Serial numbers appear only in the detail text, so the main text is left as it is.
            UpdateDetailText();
        }

        private void BuchungArtikel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // A property change on the article itself refreshes only the error text. Name and
            // quantity changes reach the texts only through the info's events.
            UpdateErrorText();
        }

        private void AddStringToList(string text, ICollection<string> list)
        {
            // Null and empty strings are dropped, so joins never produce stray separators.
            if (!string.IsNullOrEmpty(text))
            {
                list.Add(text);
            }
        }
    }
}
