/*
 * Maps a storage-place article DTO into WarenLagerPlatzArtikelWithMhdCharge. It starts from the
 * base storage-place mapping and adds the stock count, Mhd, Charge and the subset fields.
 */
using CYLATRO.WMS.Mobile.Contracts.Keys;
using CYLATRO.WMS.Mobile.Contracts.TransferObjects.WarenLagerPlatz;
using CYLATRO.WMS.MobileApp.Model.WarenLagerPlatz;
using CYLATRO.WMS.MobileApp.Utils;

namespace CYLATRO.WMS.MobileApp.Model.Mappings.WarenLagerPlatz
{
	public static class MobileWarenLagerPlatzArtikelWithMhdChargeDtoExtensions
	{
        public static WarenLagerPlatzArtikelWithMhdCharge Map(this MobileWarenLagerPlatzArtikelWithMhdChargeDto source)
        {
            var sourceArticle = MobileWarenLagerPlatzDtoExtensions.Map(source);

            var result = new WarenLagerPlatzArtikelWithMhdCharge();
            result.AssignValuesFrom(sourceArticle);

            // AnzahlAktuell is computed by MengenUtils.GetAnzahl from the piece count and the
            // current quantity, so MengeAktuell itself is not stored.
            result.AnzahlAktuell = MengenUtils.GetAnzahl(source.Stueckzahl, source.MengeAktuell);
            result.Mhd = source.Mhd;
            result.Charge = source.Charge;
            result.SubsetNumber = source.SubsetNumber;
            result.SubsetDimension = source.SubsetDimension;

            return result;
        }
    }
}
