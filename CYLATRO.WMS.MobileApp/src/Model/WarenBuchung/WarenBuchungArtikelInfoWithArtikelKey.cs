/*
 * Booking details for one article key. Charge, MHD, Stueckzahl and SubsetNumber raise change
 * notifications through the inherited Set, while the subset value list and dimensions are plain
 * properties. AssignValuesFromObject copies these fields from another instance, and subclasses
 * extend it. Equals compares the key together with the notifying fields.
 */
using System;
using CYLATRO.WMS.MobileApp.Model.Artikel;

namespace CYLATRO.WMS.MobileApp.Model.WarenBuchung
{
    public class WarenBuchungArtikelInfoWithArtikelKey : KeyObject
    {
        private string _charge;
        private decimal _stueckzahl;
        private DateTime _mhd;
        private string _subsetNumber;

        public string Charge
        {
            get => _charge;
            set => Set(ref _charge, value);
        }

        public DateTime Mhd
        {
            get => _mhd;
            set => Set(ref _mhd, value);
        }

        public decimal Stueckzahl
        {
            get => _stueckzahl;
            set => Set(ref _stueckzahl, value);
        }

        public string SubsetNumber
        {
            get => _subsetNumber;
            set => Set(ref _subsetNumber, value);
        }

        public System.Collections.Generic.List<ArtikelSubsetValue> SubsetValues { get; set; }

        public string SubsetDimensionen { get; set; }

        /// <summary>
        /// Copies every field except Key. The SubsetValues list is shared, not copied, and a null
        /// argument throws NullReferenceException.
        /// </summary>
        public virtual void AssignValuesFromObject(WarenBuchungArtikelInfoWithArtikelKey artikelInfoWithArtikelKey)
        {
            Charge = artikelInfoWithArtikelKey.Charge;
            Mhd = artikelInfoWithArtikelKey.Mhd;
            Stueckzahl = artikelInfoWithArtikelKey.Stueckzahl;
            SubsetValues = artikelInfoWithArtikelKey.SubsetValues;
            SubsetNumber = artikelInfoWithArtikelKey.SubsetNumber;
            SubsetDimensionen = artikelInfoWithArtikelKey.SubsetDimensionen;
        }

        /// <summary>
        /// Needs base equality plus equal Charge, MHD, Stueckzahl and SubsetNumber. SubsetValues
        /// and SubsetDimensionen are ignored, and because decimals are compared by value, a
        /// Stueckzahl of 2 equals 2.00.
        /// </summary>
        public override bool Equals(object obj)
        {
            var warenBuchungArtikelInfoWithArtikelKey = obj as WarenBuchungArtikelInfoWithArtikelKey;
            return warenBuchungArtikelInfoWithArtikelKey != null && base.Equals(obj) && this.Charge == warenBuchungArtikelInfoWithArtikelKey.Charge && this.Mhd == warenBuchungArtikelInfoWithArtikelKey.Mhd && this.Stueckzahl == warenBuchungArtikelInfoWithArtikelKey.Stueckzahl && this.SubsetNumber == warenBuchungArtikelInfoWithArtikelKey.SubsetNumber;
        }
    }
}
