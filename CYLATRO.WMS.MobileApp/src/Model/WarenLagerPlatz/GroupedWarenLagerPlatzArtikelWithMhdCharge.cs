/*
 * Merges per-charge stock rows of storage places into one entry per place: quantities are summed,
 * and rows with a charge, best-before date or subset dimension are kept as child entries.
 * GroupArtikelMitMhdChargeInfos drives this by creating one group per place key and feeding each
 * row through AddMhdCharge; AssignValuesFrom copies a whole group, and AddChildren adds further
 * rows and signals the change.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace CYLATRO.WMS.MobileApp.Model.WarenLagerPlatz
{
    public class GroupedWarenLagerPlatzArtikelWithMhdCharge : WarenLagerPlatz, IGroupItem<MhdCharge>
    {
        public GroupedWarenLagerPlatzArtikelWithMhdCharge()
        {
            Children = new List<MhdCharge>();
        }

        public decimal AnzahlAktuell { get; set; }
        public decimal AnzahlReserviert { get; set; }

        public List<MhdCharge> Children { get; }

        /// <summary>
        /// Quantities are added for every row, but the row becomes a child only when it carries a
        /// charge, an Mhd after DateTime.MinValue or a subset dimension. Example: a row with no
        /// charge, MinValue Mhd, no subset and 5 available adds 5 to AnzahlAktuell and no child.
        /// </summary>
        public void AddMhdCharge(MhdCharge mhdCharge)
        {
            if (!string.IsNullOrEmpty(mhdCharge.Charge) || mhdCharge.Mhd > DateTime.MinValue || !string.IsNullOrEmpty(mhdCharge.SubsetDimension))
            {
                Children.Add(mhdCharge);
            }
            
            AnzahlAktuell += mhdCharge.AnzahlVerfuegbar;
            AnzahlReserviert += mhdCharge.AnzahlReserviert;
        }

        /// <summary>
        /// Null input yields an empty list. Groups appear in order of each key's first row, and
        /// that row supplies name, status and type. Example: rows (7, charge A, 3), (7, charge B,
        /// 2), (9, no charge, 4) give group 7 with two children and AnzahlAktuell 5, and group 9
        /// with no children and 4.
        /// </summary>
        public static List<TGroupedWarenLagerPlatzArtikelWithMhdCharge> GroupArtikelMitMhdChargeInfos<TGroupedWarenLagerPlatzArtikelWithMhdCharge>(IEnumerable<WarenLagerPlatzArtikelWithMhdCharge> warenLagerPlatzArtikelWithMhdCharges) 
            where TGroupedWarenLagerPlatzArtikelWithMhdCharge : GroupedWarenLagerPlatzArtikelWithMhdCharge, new()
        {
            List<TGroupedWarenLagerPlatzArtikelWithMhdCharge> groupedWarenLagerPlatzArtikelWithMhdCharges = new List<TGroupedWarenLagerPlatzArtikelWithMhdCharge>();
            if (warenLagerPlatzArtikelWithMhdCharges != null)
            {
                foreach (WarenLagerPlatzArtikelWithMhdCharge warenLagerPlatz in warenLagerPlatzArtikelWithMhdCharges)
                {
                    TGroupedWarenLagerPlatzArtikelWithMhdCharge groupedWarenLagerPlatzArtikelWithMhdCharge = groupedWarenLagerPlatzArtikelWithMhdCharges.FirstOrDefault(a => a.Key.Equals(warenLagerPlatz.Key));
                    if (groupedWarenLagerPlatzArtikelWithMhdCharge == null)
                    {
                        groupedWarenLagerPlatzArtikelWithMhdCharge = new TGroupedWarenLagerPlatzArtikelWithMhdCharge();
                        groupedWarenLagerPlatzArtikelWithMhdCharge.AssignValuesFrom(warenLagerPlatz);
                        // Reset after copying so the sums start at zero whatever the copy
                        // assigned.
                        groupedWarenLagerPlatzArtikelWithMhdCharge.AnzahlAktuell = 0;
                        groupedWarenLagerPlatzArtikelWithMhdCharge.AnzahlReserviert = 0;
                        groupedWarenLagerPlatzArtikelWithMhdCharges.Add(groupedWarenLagerPlatzArtikelWithMhdCharge);
                    }
                    MhdCharge mhdCharge = new MhdCharge
                    {
                        AnzahlVerfuegbar = warenLagerPlatz.AnzahlAktuell,        
                        AnzahlReserviert = warenLagerPlatz.AnzahlReserviert, 
                        Charge = warenLagerPlatz.Charge,
                        Mhd = warenLagerPlatz.Mhd,
                        SubsetNumber = warenLagerPlatz.SubsetNumber,
                        SubsetDimension = warenLagerPlatz.SubsetDimension
                    };
                    groupedWarenLagerPlatzArtikelWithMhdCharge.AddMhdCharge(mhdCharge);
                }
            }
            return groupedWarenLagerPlatzArtikelWithMhdCharges;
        }

        public override void AssignValuesFrom(WarenLagerPlatz other)
        {
            base.AssignValuesFrom(other);

            // Children is refilled with the same MhdCharge objects as other's, so these objects
            // are shared between both groups.
            if (other is GroupedWarenLagerPlatzArtikelWithMhdCharge groupedWarenLagerPlatzArtikelWithMhdCharge)
            {
                Children.Clear();
                Children.AddRange(groupedWarenLagerPlatzArtikelWithMhdCharge.Children);
                AnzahlAktuell = groupedWarenLagerPlatzArtikelWithMhdCharge.AnzahlAktuell;
                AnzahlReserviert = groupedWarenLagerPlatzArtikelWithMhdCharge.AnzahlReserviert;
            }
        }

        /// <summary>
        /// The Children change is signalled once, after all rows are added and summed.
        /// </summary>
        public void AddChildren(List<MhdCharge> mhdChargen)
        {
            foreach (var mhdCharge in mhdChargen)
            {
                AddMhdCharge(mhdCharge);
            }

            OnPropertyChanged("Children");
        }
    }
}
