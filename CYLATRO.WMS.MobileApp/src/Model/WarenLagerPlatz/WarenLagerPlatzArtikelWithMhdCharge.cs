/*
 * One article row on a storage place: current and reserved quantity with charge, best-before date
 * and subset data. It is the input row that GroupArtikelMitMhdChargeInfos merges per place.
 */
using System;

namespace CYLATRO.WMS.MobileApp.Model.WarenLagerPlatz
{
    public class WarenLagerPlatzArtikelWithMhdCharge : WarenLagerPlatz
    {
        public decimal AnzahlAktuell { get; set; }
        public decimal AnzahlReserviert { get; set; }
        public string Charge { get; set; }
        public DateTime Mhd { get; set; }
        public string SubsetNumber { get; set; }
        public string SubsetDimension { get; set; }
        /// <summary>
        /// Base fields are always copied; row fields only when other is such a row, so copying from
        /// a plain place leaves quantities and charge as they were.
        /// </summary>
        public override void AssignValuesFrom(WarenLagerPlatz other)
        {
            base.AssignValuesFrom(other);

            if (other is WarenLagerPlatzArtikelWithMhdCharge warenLagerPlatzArtikelWithMhdCharge)
            {
                AnzahlAktuell = warenLagerPlatzArtikelWithMhdCharge.AnzahlAktuell;
                AnzahlReserviert = warenLagerPlatzArtikelWithMhdCharge.AnzahlReserviert;
                Charge = warenLagerPlatzArtikelWithMhdCharge.Charge;
                Mhd = warenLagerPlatzArtikelWithMhdCharge.Mhd;
                SubsetNumber = warenLagerPlatzArtikelWithMhdCharge.SubsetNumber;
                SubsetDimension = warenLagerPlatzArtikelWithMhdCharge.SubsetDimension;
            }
        }
    }
}
