/*
 * Maps a batch and best-before transfer object to the stock model: ChargeNummer becomes Charge and
 * Dimensionen becomes SubsetDimension.
 */
using CYLATRO.WMS.Mobile.Contracts.TransferObjects.Artikel;
using CYLATRO.WMS.MobileApp.Model.WarenLagerPlatz;

namespace CYLATRO.WMS.MobileApp.Model.Mappings.Picklisten
{
    public static class MobileMhdChargeDtoExtensions
    {
        public static MhdCharge Map(this MobileMhdChargeDto source)
        {
            return new MhdCharge
            {
                AnzahlVerfuegbar = source.StueckzahlAktuell,
                Mhd = source.Mhd,
                Charge = source.ChargeNummer,
                SubsetDimension = source.Dimensionen,
                SubsetNumber = source.SubsetNumber
            };
        }
    }
}
