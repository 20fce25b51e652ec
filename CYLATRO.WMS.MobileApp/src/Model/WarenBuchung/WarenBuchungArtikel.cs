/*
 * Wraps an article with its editable booking details (Charge, MHD, quantity and subset data) and
 * an error text that raises change notifications. The single-argument constructor derives the
 * details from the article's runtime type, while the two-argument constructor takes them as given.
 * EqualsWarenBuchungArtikel decides whether two entries refer to the same article key, Charge, MHD
 * and subset dimensions.
 */
using System;
using CYLATRO.MobileApp.Shared.Core.Model;
using CYLATRO.WMS.MobileApp.Model.Artikel;
using CYLATRO.WMS.MobileApp.Model.Picklisten;

namespace CYLATRO.WMS.MobileApp.Model.WarenBuchung
{
    public class WarenBuchungArtikel<TArtikel, TArtikelInfo> : ObservableObject where TArtikel : Artikel.Artikel where TArtikelInfo : WarenBuchungArtikelInfoWithArtikelKey, new()
    {
        private string _errorText;

        /// <summary>
        /// Starts from the article key and a Stueckzahl of 1, then overrides values for known
        /// article types. A null article throws ArgumentNullException.
        /// </summary>
        public WarenBuchungArtikel(TArtikel artikel)
        {
            Artikel = artikel ?? throw new ArgumentNullException(nameof(artikel));

            ArtikelInfo = new TArtikelInfo
            {
                Key = artikel.Key,
                Stueckzahl = 1
            };

            // A pick item supplies its current quantity as Stueckzahl, plus its Charge and MHD. A
            // BoxenFuellenItem supplies only Charge and MHD, so its Stueckzahl stays at 1.
            if (artikel is ArtikelAufWarenLagerPlatzItem pickItem)
            {
                ArtikelInfo.Stueckzahl = pickItem.MengeAktuell;
                ArtikelInfo.Charge = pickItem.ChargeNummer;
                ArtikelInfo.Mhd = pickItem.Mhd;
            }
            else if (artikel is BoxenFuellenItem boxenFuellenItem)
            {
                ArtikelInfo.Charge = boxenFuellenItem.Charge;
                ArtikelInfo.Mhd = boxenFuellenItem.Mhd;
            }
        }

        /// <summary>
        /// Both arguments must be non-null; the info object is stored as given, not copied.
        /// </summary>
        public WarenBuchungArtikel(TArtikel artikel, TArtikelInfo artikelInfo)
        {
            Artikel = artikel ?? throw new ArgumentNullException(nameof(artikel));
            ArtikelInfo = artikelInfo ?? throw new ArgumentNullException(nameof(artikelInfo));
        }

        public TArtikel Artikel { get; }

        public TArtikelInfo ArtikelInfo { get; }

        public string ErrorText
        {
            get => _errorText;
            set => Set(ref _errorText, value);
        }

        /// <summary>
        /// Ignores Stueckzahl and SubsetNumber, so entries that differ only in those fields still
        /// count as equal.
        /// </summary>
        public bool EqualsWarenBuchungArtikel(WarenBuchungArtikel<TArtikel, TArtikelInfo> other)
        {
            if (other == null)
            {
                return false;
            }
            if (Artikel.Key != other.Artikel.Key)
            {
                return false;
            }

            // Null and empty Charge count as equal: null against an empty string passes, while "A"
            // against null fails.
            if (ArtikelInfo.Charge != other.ArtikelInfo.Charge && (!string.IsNullOrEmpty(ArtikelInfo.Charge) || !string.IsNullOrEmpty(other.ArtikelInfo.Charge)))
            {
                return false;
            }

            // MHD must match exactly, so a default date equals only another default date.
            if (ArtikelInfo.Mhd != other.ArtikelInfo.Mhd)
            {
                return false;
            }

            // Uses the same rule as for Charge, where null and empty count as equal.
            if (ArtikelInfo.SubsetDimensionen != other.ArtikelInfo.SubsetDimensionen && (!string.IsNullOrEmpty(ArtikelInfo.SubsetDimensionen) || !string.IsNullOrEmpty(other.ArtikelInfo.SubsetDimensionen)))
            {
                return false;
            }

            return true;
        }
    }
}
