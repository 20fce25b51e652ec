/*
 * Holds an article's master data and the flags that decide how it is handled, and is the base of
 * the location, batch and replenishment article models. AssignValuesFrom is virtual, and each
 * derived type calls the base version before copying its own fields, so one call copies the whole
 * hierarchy. MatchArtikel builds a predicate that finds an article by number or barcode.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CYLATRO.WMS.MobileApp.Model.Image;

namespace CYLATRO.WMS.MobileApp.Model.Artikel
{
    public class Artikel : KeyObject
    {
        private Image.Image _bild;
        private string _name;
        
        /// <summary>
        /// The predicate lower-cases Nummer, Barcode and the query before comparing, so the query
        /// "ab12" matches Nummer "AB12". The null-conditional calls keep a null Nummer or Barcode
        /// from throwing, and such a null field only equals a null query.
        /// </summary>
        public static Func<TArtikel, bool> MatchArtikel<TArtikel>(string query) where TArtikel : Artikel
        {
            return a => a.Nummer?.ToLower() == query?.ToLower() || a.Barcode?.ToLower() == query?.ToLower();
        }

        public string Nummer { get; set; }
        public string Barcode { get; set; }
        public string Name
        {
            get => _name;
            set
            {
                // A null assignment is dropped, so copying from an article without a name keeps
                // the current name.
                if (value == null)
                {
                    return;
                }
                
                Set(ref _name, value);
            }
        }

        public Image.Image Bild
        {
            get => _bild;
            set
            {
                // As with Name, a null image is ignored and the previous Bild stays.
                if (value == null)
                {
                    return;
                }
                
                Set(ref _bild, value);
            }
        }
        public bool IsChargeArtikel { get; set; }
        public bool IsMhdArtikel { get; set; }
        public bool Aktiv { get; set; }
        public bool IsTeilbar { get; set; }
        public decimal Faktor { get; set; }
        public bool IsSeriennummerverfolgung { get; set; }
        public bool IsTeilmengenArtikel { get; set; }
        public bool IsLagerArtikel { get; set; }
        
        public List<Hinweis> Hinweise { get; set; }
        
        /// <summary>
        /// Derived types call this first and then copy their own fields. Hinweise is assigned by
        /// reference, so both articles share one list. A null Name or Bild on other leaves this
        /// article's value in place.
        /// </summary>
        public virtual void AssignValuesFrom(Artikel other)
        {
            Key = other.Key;
            Name = other.Name;
            Nummer = other.Nummer;
            Barcode = other.Barcode;
            Bild = other.Bild;
            IsChargeArtikel = other.IsChargeArtikel;
            IsMhdArtikel = other.IsMhdArtikel;
            Aktiv = other.Aktiv;
            IsTeilbar = other.IsTeilbar;
            Faktor = other.Faktor;
            IsSeriennummerverfolgung = other.IsSeriennummerverfolgung;
            IsTeilmengenArtikel = other.IsTeilmengenArtikel;
            IsLagerArtikel = other.IsLagerArtikel;
            Hinweise = other.Hinweise;
        }

        public bool IsChargeOrMhdArtikel()
        {
            // A Teilmengen article also counts, so this is true if any of the three flags is set.
            return IsChargeArtikel || IsMhdArtikel || IsTeilmengenArtikel;
        }

        public string GetHinweisMessage(string seperator = null)
        {
            // Entries are separated by a blank line (two newlines) unless a separator is given. An
            // empty list gives an empty string, and a null Hinweise makes Select throw.
            return string.Join(seperator ?? Environment.NewLine + Environment.NewLine, Hinweise.Select(h => h.Content));
        }
    }
}
