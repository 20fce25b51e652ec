/*
 * Turns a BoxenFuellenPosition into an article for display. FromBoxenFuellenPosition takes the
 * quantities, MHD, Charge and unit from the position and keeps a reference back to it. It then
 * fills in the article fields from position.Artikel.
 */
using System;
using CYLATRO.WMS.MobileApp.Model.Artikel;

namespace CYLATRO.WMS.MobileApp.Model.Picklisten
{
    public class BoxenFuellenItem : Artikel.Artikel
    {
        public decimal MengePickwagen { get; set; }

        public decimal MengeBox { get; set; }

        public DateTime Mhd { get; set; }

        public string Charge { get; set; }
        
        public string Einheit { get; set; }

        public BoxenFuellenPosition Position { get; set; }

        public bool IsChargenPflicht { get; set; }

        public bool IsMhdPflicht { get; set; }

        /// <summary>
        /// Both position and position.BoxPlatz must be non-null, because BoxPlatz.AuftragMenge is
        /// read directly. MengePickwagen comes from that order quantity, and MengeBox comes from
        /// MengeInBox.
        /// </summary>
        public static BoxenFuellenItem FromBoxenFuellenPosition(BoxenFuellenPosition position)
        {
            var artikel = new BoxenFuellenItem
            {
                MengePickwagen = position.BoxPlatz.AuftragMenge,
                MengeBox = position.MengeInBox,
                Mhd = position.Mhd,
                Charge = position.Charge,
                Einheit = position.Einheit,
                Position = position
            };
            // Runs after the initializer, so the article data is applied to an object whose
            // box-filling fields are already set.
            artikel.AssignValuesFrom(position.Artikel);
            return artikel;
        }
    }
}
