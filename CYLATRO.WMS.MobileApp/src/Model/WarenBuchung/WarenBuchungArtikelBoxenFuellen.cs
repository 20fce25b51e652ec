/*
 * Booking entry for box filling that keeps its BoxenFuellenItem and copies the item's Charge and
 * MHD into the booking info.
 */
using System;
using CYLATRO.WMS.MobileApp.Model.Artikel;
using CYLATRO.WMS.MobileApp.Model.Picklisten;

namespace CYLATRO.WMS.MobileApp.Model.WarenBuchung
{
    public class WarenBuchungArtikelBoxenFuellen : WarenBuchungArtikel<Artikel.Artikel, WarenBuchungArtikelInfoWithArtikelKey>
    {
        public WarenBuchungArtikelBoxenFuellen(BoxenFuellenItem item) : base(item)
        {
            // By this point the base constructor has already rejected null and set Charge and MHD
            // from the same item.
            Item = item ?? throw new ArgumentNullException(nameof(item));
            ArtikelInfo.Charge = item.Charge;
            ArtikelInfo.Mhd = item.Mhd;
        }

        public BoxenFuellenItem Item { get; }
    }
}
