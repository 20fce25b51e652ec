/*
 * Turns a flat list of per-location article rows into parent rows whose Children hold the
 * individual batch rows. Each parent's quantities are the sums of its children.
 * GroupArtikelMitMhdChargeInfos finds or creates a parent for each article, zeroes a new parent's
 * quantities, and then adds a copy of every input row through AddMhdCharge, which does the
 * summing. Once a parent holds more than one row, its batch-specific fields are cleared because
 * they no longer describe a single batch.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace CYLATRO.WMS.MobileApp.Model.Artikel
{
    public class ArtikelAufPlatzMitMhdChargen : ArtikelAufWarenLagerPlatzItem, IGroupItem<ArtikelAufPlatzMitMhdChargen>
    {
        /// <summary>
        /// Children is created only here and has no setter, so callers add to this one list.
        /// </summary>
        public ArtikelAufPlatzMitMhdChargen()
        {
            Children = new List<ArtikelAufPlatzMitMhdChargen>();
        }
        
        public List<ArtikelAufPlatzMitMhdChargen> Children { get; }

        /// <summary>
        /// Adds the child's four quantity fields to this row. It calls no OnPropertyChanged itself;
        /// AddChildren is the variant that notifies.
        /// </summary>
        public void AddMhdCharge(ArtikelAufPlatzMitMhdChargen mhdCharge)
        {
            Children.Add(mhdCharge);
            MengeAktuell += mhdCharge.MengeAktuell;
            MengeAufPickliste += mhdCharge.MengeAufPickliste;
            StueckzahlAktuell += mhdCharge.StueckzahlAktuell;
            StueckzahlAufPickliste += mhdCharge.StueckzahlAufPickliste;
        }

        // Make sure that it doesnt mix nachschubliste & artikelaufwarenlagerpltaz and the TGroupArtikelTo is the same in any case
        public static List<TGroupArtikelTo> GroupArtikelMitMhdChargeInfos<TGroupArtikelTo, TGroupArtikelFrom>(List<TGroupArtikelFrom> artikelAufPlatzList)
            where TGroupArtikelTo : ArtikelAufPlatzMitMhdChargen, new()
            where TGroupArtikelFrom : ArtikelAufWarenLagerPlatzItem
        {
            // A null input list yields this empty list.
            List<TGroupArtikelTo> artikelList = new List<TGroupArtikelTo>();
            if (artikelAufPlatzList != null)
            {
                foreach (var artikelAufPlatz in artikelAufPlatzList)
                {
                    // decides if the parent element into which we want to move our childrens should be aggregated in respect to its warenlagerplatz id or not
                    var artikelAufNachschubList = artikelAufPlatz as ArtikelAufNachschubliste;
                    // The list test succeeds only when TGroupArtikelTo is exactly
                    // ArtikelAufNachschubliste, because List<T> is invariant. In that case rows
                    // are grouped by Key and WarenLagerPlatzKey, so the same article on two
                    // locations gets two parents. In every other case Key alone decides.
                    TGroupArtikelTo parentOfChildren = artikelAufNachschubList != null && artikelList is List<ArtikelAufNachschubliste> nachschubArtikel
                        ? nachschubArtikel.FirstOrDefault(a => a.Key.Equals(artikelAufNachschubList.Key) && a.WarenLagerPlatzKey.Equals(artikelAufNachschubList.WarenLagerPlatzKey)) as TGroupArtikelTo
                        : artikelList.FirstOrDefault(a => a.Key.Equals(artikelAufPlatz.Key));

                    if (parentOfChildren == null)
                    {
                        parentOfChildren = new TGroupArtikelTo();
                        parentOfChildren.AssignValuesFrom(artikelAufPlatz);
                       
                        // A new parent starts with the first row's values but zero quantities.
                        // That first row is also added below as a child, and AddMhdCharge would
                        // otherwise count it twice.
                        parentOfChildren.MengeAktuell = decimal.Zero;
                        parentOfChildren.MengeAufPickliste = decimal.Zero;
                        parentOfChildren.StueckzahlAktuell = decimal.Zero;
                        parentOfChildren.StueckzahlAufPickliste = decimal.Zero;
                        artikelList.Add(parentOfChildren);
                    }
                    else
                    {
                        // if more than one mhdCharge, clear the charge specific values
                        parentOfChildren.ChargeNummer = null;
                        parentOfChildren.SubsetNumber = null;
                        parentOfChildren.Dimensionen = null;
                        // Mhd cannot be null, so DateTime.MinValue serves as the cleared value.
                        parentOfChildren.Mhd = DateTime.MinValue;

                        // The Zustand fields are cleared too when the parent type carries them.
                        if (parentOfChildren is ArtikelWithZustandAufWarenLagerPlatzItem artikelWithZustand)
                        {
                            artikelWithZustand.Grund = null;
                            artikelWithZustand.GrundKommentar = null;
                            artikelWithZustand.RetoureNummer = null;
                            artikelWithZustand.RetourePosition = 0;
                        }
                    }

                    // insert child element into parent object
                    var childArtikel = new TGroupArtikelTo();
                    // Every input row, the first included, becomes its own child copy. Example:
                    // rows with MengeAktuell 3 and 5 under one Key give one parent with two
                    // children, MengeAktuell 8, and a null ChargeNummer.
                    childArtikel.AssignValuesFrom(artikelAufPlatz);
                    parentOfChildren.AddMhdCharge(childArtikel);
                }
            }

            return artikelList;
        }

        public void AddChildren(List<ArtikelAufPlatzMitMhdChargen> mhdChargen)
        {
            // A null list makes the foreach throw. Each charge is summed in before the single
            // notification below.
            foreach (var charge in mhdChargen)
            {
                AddMhdCharge(charge);
            }
            
            OnPropertyChanged(nameof (Children));
        }
    }
}
