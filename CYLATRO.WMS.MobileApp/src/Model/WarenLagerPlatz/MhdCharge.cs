/*
 * One stock row of a storage place for a single charge, best-before date and subset, with
 * available and reserved quantities.
 */
using System;

namespace CYLATRO.WMS.MobileApp.Model.WarenLagerPlatz
{
    public class MhdCharge
    {
        public decimal AnzahlVerfuegbar { get; set; }
        public decimal AnzahlReserviert { get; set; }
        public string Charge { get; set; }
        public DateTime Mhd { get; set; }
        public string SubsetNumber { get; set; }
        public string SubsetDimension { get; set; }
        
        /// <summary>
        /// Copies the available quantity, charge, Mhd and subset fields from other.
        /// </summary>
        public virtual void AssignValuesFrom(MhdCharge other)
        {
            AnzahlVerfuegbar = other.AnzahlVerfuegbar;
            Charge = other.Charge;
            Mhd = other.Mhd;
            SubsetNumber = other.SubsetNumber;
            SubsetDimension = other.SubsetDimension;
        }
    }
}
