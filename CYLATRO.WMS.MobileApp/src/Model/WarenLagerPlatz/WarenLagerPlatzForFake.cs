/*
 * Storage place model that holds its own stock items, preset articles and child boxes, together
 * with AutoStore port and bin data, and offers stock operations on them. Items are found by
 * wildcard matching in GetArtikel, created by GetOrCreateArtikel and reduced by RemoveArtikel;
 * boxes are claimed for an order by GetBoxForBestellung and freed again by ClearBox. The three
 * lists are created on first read, so they are never null when read.
 */
using CYLATRO.WMS.MobileApp.Model.Artikel;
using CYLATRO.WMS.MobileApp.Model.AutoStore;
using CYLATRO.WMS.MobileApp.Model.BoxPlatz;
using CYLATRO.WMS.MobileApp.Utils;
using System;
using System.Collections.Generic;
using System.Linq;

namespace CYLATRO.WMS.MobileApp.Model.WarenLagerPlatz
{
    public class WarenLagerPlatzForFake : WarenLagerPlatz
    {
        public bool InventurGezaehlt { get; set; }
        public int BestellungKey { get; set; }
        /// <summary>
        /// Hides the base Typ but forwards to it, so the base AssignValuesFrom copies the same value.
        /// </summary>
        public new LagerPlatzTyp Typ { get { return base.Typ; } set { base.Typ = value; } }
        public BoxPlatzInfo BoxPlatzInfo { get; set; }
        public decimal SollMengeInBox { get; set; }
        public int AutoStorePortId { get; set; }
        public int AutoStoreBinId { get; set; }
        public AutoStorePortMode AutoStorePortMode { get; set; }
        public AutoStoreBinMode AutoStoreBinMode { get; set; }
        public decimal AutoStoreBinContentCapacity { get; set; }
        
        private List<ArtikelAufWarenLagerPlatzItemForFake> _artikel;
        public List<ArtikelAufWarenLagerPlatzItemForFake> Artikel
        {
            // Created on first read, so Artikel is never null; the same holds for VorgabeArtikel
            // and Boxen.
            get => _artikel ??= new List<ArtikelAufWarenLagerPlatzItemForFake>();
            set => _artikel = value;
        }

        private List<Artikel.Artikel> _vorgabeArtikel;
        public List<Artikel.Artikel> VorgabeArtikel
        {
            get => _vorgabeArtikel ??= new List<Artikel.Artikel>();
            set => _vorgabeArtikel = value;
        }
        
        private List<WarenLagerPlatzForFake> _boxen;
        public List<WarenLagerPlatzForFake> Boxen
        {
            get => _boxen ??= new List<WarenLagerPlatzForFake>();
            set => _boxen = value;
        }

        public WarenLagerPlatzForFake GetBox(int key)
        {
            return Boxen.FirstOrDefault(b => b.Key == key);
        }
        
        /// <summary>
        /// Returns the box already holding this order; otherwise claims the first box with
        /// BestellungKey 0, sets its key and status and returns it, or null when neither exists.
        /// Example: boxes with BestellungKey 3 and 0 and order 8, the second box gets 8 and
        /// BestellungZugewiesen. With order 0 the first free box is returned unchanged.
        /// </summary>
        public WarenLagerPlatzForFake GetBoxForBestellung(int bestellungKey)
        {
            WarenLagerPlatzForFake box = Boxen.FirstOrDefault(b => b.BestellungKey == bestellungKey);
            if(box == null)
            {
                box = Boxen.FirstOrDefault(b => b.BestellungKey == 0);
                if(box != null)
                {
                    box.BestellungKey = bestellungKey;
                    box.BoxPlatzStatus = BoxPlatzStatus.BestellungZugewiesen;
                }
            }
            return box;
        }

        public BoxPlatzStatus BoxPlatzStatus { get; set; } = BoxPlatzStatus.Leer;
        
        /// <summary>
        /// The subset values are turned into a subset number first, then matched as in the string
        /// overload.
        /// </summary>
        public ArtikelAufWarenLagerPlatzItemForFake GetArtikel(Artikel.Artikel artikel, string charge, DateTime mhd, List<ArtikelSubsetValue> subsetValues = null)
        {
            string subsetNumber = TeilmengenUtils.GenerateSubsetNumber(artikel.Nummer, subsetValues);
            return GetArtikel(artikel, charge, mhd, subsetNumber);
        }

        /// <summary>
        /// Empty charge, an Mhd equal to DateTime.MinValue and an empty subset number each act as
        /// wildcards, and Mhd compares dates only. Example: charge null with MinValue Mhd returns
        /// the first item of this article key.
        /// </summary>
        public ArtikelAufWarenLagerPlatzItemForFake GetArtikel(Artikel.Artikel artikel, string charge, DateTime mhd, string subsetNumber)
        {
            return Artikel.FirstOrDefault(a => a.Key == artikel.Key &&
                                               (string.IsNullOrEmpty(charge) ||
                                                a.ChargeNummer == charge) &&
                                               (mhd == DateTime.MinValue ||
                                                a.Mhd.Date.Equals(mhd.Date)) &&
                                               (string.IsNullOrEmpty(subsetNumber) || a.SubsetNumber == subsetNumber));
        }

        /// <summary>
        /// A wildcard lookup can return an existing item with another charge; only when nothing
        /// matches is a new item created, linked back to this place and added to Artikel.
        /// </summary>
        public ArtikelAufWarenLagerPlatzItemForFake GetOrCreateArtikel(Artikel.Artikel artikel, string charge, DateTime mhd, List<ArtikelSubsetValue> subsetValues = null, decimal bestandsFaktor = 1)
        {
            ArtikelAufWarenLagerPlatzItemForFake artikelAufWarenLagerPlatzItemForFake = GetArtikel(artikel, charge, mhd, subsetValues);
            if (artikelAufWarenLagerPlatzItemForFake == null)
            {
                artikelAufWarenLagerPlatzItemForFake = new ArtikelAufWarenLagerPlatzItemForFake();
                artikelAufWarenLagerPlatzItemForFake.AssignValuesFrom(artikel);
                artikelAufWarenLagerPlatzItemForFake.ChargeNummer = charge;
                artikelAufWarenLagerPlatzItemForFake.Mhd = mhd;
                artikelAufWarenLagerPlatzItemForFake.WarenLagerPlatz = this;
                artikelAufWarenLagerPlatzItemForFake.SetSubsetValues(subsetValues, bestandsFaktor);
                Artikel.Add(artikelAufWarenLagerPlatzItemForFake);
            }
            return artikelAufWarenLagerPlatzItemForFake;
        }
        /// <summary>
        /// Removes at most the current quantity and returns the amount taken. Example: 3 on stock
        /// and 5 requested, 3 are removed and returned, and the item leaves Artikel unless
        /// deleteIfMengeNull is false.
        /// </summary>
        public decimal RemoveArtikel(ArtikelAufWarenLagerPlatzItemForFake artikelAufLagerPlatz, decimal menge, bool deleteIfMengeNull = true)
        {
            decimal removed = Math.Min(artikelAufLagerPlatz.MengeAktuell, menge);
            artikelAufLagerPlatz.MengeAktuell -= removed;
            if (deleteIfMengeNull && artikelAufLagerPlatz.MengeAktuell <= 0)
            {
                Artikel.Remove(artikelAufLagerPlatz);
            }
            return removed;
        }

        /// <summary>
        /// Sums the current quantity of all items; an empty place gives 0.
        /// </summary>
        public decimal MengeAktuell()
        {
            return Artikel.Sum(a => a.MengeAktuell);
        }
        
        /// <summary>
        /// An overload, not an override of the base method, so a call with a WarenLagerPlatz-typed
        /// argument uses the base copy. Lists are assigned by reference, so both places then share
        /// them.
        /// </summary>
        public virtual void AssignValuesFrom(WarenLagerPlatzForFake other)
        {
            base.AssignValuesFrom(other);
            Artikel = other.Artikel;
            VorgabeArtikel = other.VorgabeArtikel;
            Boxen = other.Boxen;
            InventurGezaehlt = other.InventurGezaehlt;
            BestellungKey = other.BestellungKey;
            Typ = other.Typ;
            BoxPlatzInfo = other.BoxPlatzInfo;
            BoxPlatzStatus = other.BoxPlatzStatus;
            SollMengeInBox = other.SollMengeInBox;
        }

        /// <summary>
        /// Takes over contents and order assignment of other while keeping this place's own key,
        /// name and boxes.
        /// </summary>
        public virtual void AssignBoxenTauschenValuesFrom(WarenLagerPlatzForFake other)
        {
            Artikel = other.Artikel;
            BestellungKey = other.BestellungKey;
            BoxPlatzInfo = other.BoxPlatzInfo;
            BoxPlatzStatus = other.BoxPlatzStatus;
            SollMengeInBox = other.SollMengeInBox;
        }

        /// <summary>
        /// Resets the box to the free state, BestellungKey 0, that GetBoxForBestellung looks for.
        /// </summary>
        public void ClearBox()
        {
            Artikel.Clear();
            BestellungKey = 0;
            BoxPlatzInfo = BoxPlatzInfo.NoAuftrag;
            BoxPlatzStatus = BoxPlatzStatus.Leer;
            SollMengeInBox = 0;
        }
    }
}
