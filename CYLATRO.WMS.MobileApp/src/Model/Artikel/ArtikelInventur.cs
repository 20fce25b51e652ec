/*
 * Holds one inventory count line for an article, including best-before date, batch, subset data
 * and an error text. FromWarenBuchungArtikel builds a counted line from a booking pair, and
 * ToWarenBuchungArtikel packs the current values back into one. Equality uses key, batch, date and
 * subset dimensions, and for lines without a positive key also the name. MengeAktuell and
 * MengeSoll notify listeners through Set.
 */
using System.Collections.Generic;
using CYLATRO.MobileApp.Shared.Core.Model;
using CYLATRO.WMS.MobileApp.Model.WarenBuchung;
using CYLATRO.WMS.MobileApp.Utils;

namespace CYLATRO.WMS.MobileApp.Model.Artikel
{
    public class ArtikelInventur : Artikel
    {
        private decimal _mengeAktuell;

        /// <summary>
        /// A value of -1 means no target quantity is known; 0 or more means a target exists.
        /// </summary>
        private decimal _mengeSoll = -1;
        
        public System.DateTime Mhd { get; set; }

        public string ChargeNummer { get; set; }
        
        public List<ArtikelSubsetValue> SubsetValues { get; set; }

        public string SubsetNumber { get; set; }

        public string SubsetDimensionen { get; set; }

        public string ErrorRessource { get; set; }
        
        public string ErrorText { get; set; }
        
        public bool InvGezaehlt { get; set; }

        public decimal MengeAktuell
        {
            get => _mengeAktuell;
            set => Set(ref _mengeAktuell, value);
        }

        public decimal MengeSoll
        {
            get => _mengeSoll;
            set => Set(ref _mengeSoll, value);
        }

        public static ArtikelInventur FromWarenBuchungArtikel(WarenBuchungArtikel<Artikel, WarenBuchungArtikelInfoWithArtikelKey> buchungArtikel, ArtikelInventur referenzArtikel = null)
        {
            ArtikelInventur artikel = new ArtikelInventur();
            
            // Base article values come from the reference line when one is given, otherwise from
            // the booking's article; the booking info then overwrites quantity, date, batch and
            // subset fields.
            artikel.AssignValuesFrom(referenzArtikel ?? buchungArtikel.Artikel);

            WarenBuchungArtikelInfoWithArtikelKey artikelInfo= buchungArtikel.ArtikelInfo;

            artikel.MengeAktuell = artikelInfo.Stueckzahl;
            // A reference with MengeSoll 5 gives 0. A reference with -1, or no reference at all
            // (the lifted comparison with null is false), gives -1.
            artikel.MengeSoll = referenzArtikel?.MengeSoll >= 0 ? 0 : -1;
            artikel.Mhd = artikelInfo.Mhd;
            artikel.ChargeNummer = artikelInfo.Charge;
            artikel.SubsetValues = artikelInfo.SubsetValues;
            artikel.SubsetNumber = artikelInfo.SubsetNumber;
            artikel.SubsetDimensionen = artikelInfo.SubsetDimensionen;
            // Lines built from a booking always count as counted.
            artikel.InvGezaehlt = true;

            return artikel;
        }

        public WarenBuchungArtikel<Artikel, WarenBuchungArtikelInfoWithArtikelKey> ToWarenBuchungArtikel()
        {
            // The subset value list is passed on as the same instance, not a copy.
            WarenBuchungArtikelInfoWithArtikelKey artikelInfo = new WarenBuchungArtikelInfoWithArtikelKey()
            {
                Key = Key,
                
                Charge = ChargeNummer,
                Mhd = Mhd,
                Stueckzahl = MengeAktuell,
                SubsetNumber = SubsetNumber,
                SubsetDimensionen = SubsetDimensionen,
                SubsetValues = SubsetValues,
            };
            
            return new WarenBuchungArtikel<Artikel, WarenBuchungArtikelInfoWithArtikelKey>(this, artikelInfo);
        }

        public override void AssignValuesFrom(Artikel other)
        {
            base.AssignValuesFrom(other);
           
            // Date, batch, subset texts and error fields are only taken over from another
            // ArtikelInventur.
            if (other is ArtikelInventur artikel)
            {
                MengeAktuell = artikel.MengeAktuell;
                MengeSoll = artikel.MengeSoll;
                Mhd = artikel.Mhd;
                ChargeNummer = artikel.ChargeNummer;
                SubsetDimensionen = artikel.SubsetDimensionen;
                SubsetNumber = artikel.SubsetNumber;

                ErrorRessource = artikel.ErrorRessource;
                ErrorText = artikel.ErrorText;
                InvGezaehlt = artikel.InvGezaehlt;
            }
        }

        public override bool Equals(object obj)
        {
            if (obj is ArtikelInventur art)
            {
                // Two lines with Key 0 must also share a Name, while lines with Key 7 match
                // regardless of name. The subset values list itself is not compared.
                return this.Key == art.Key && this.ChargeNummer == art.ChargeNummer && this.Mhd == art.Mhd && this.SubsetDimensionen == art.SubsetDimensionen && (this.Key > 0 || this.Name == art.Name);
            }

            // Objects of other types fall back to the base class equality.
            return base.Equals(obj);
        }
        
        public bool IsDefaultMhdChargeArtikel()
        {
            // True only for a batch or best-before article that has no date (MinValue), no batch
            // number, no subset dimension text and no subset values.
            return IsChargeOrMhdArtikel() && Mhd == System.DateTime.MinValue && string.IsNullOrEmpty(ChargeNummer) && string.IsNullOrEmpty(SubsetDimensionen) && (SubsetValues == null || SubsetValues.Count == 0);
        }

        public bool ArtikelInvGezaehlt()
        {
            return InvGezaehlt;
        }
    }
}
