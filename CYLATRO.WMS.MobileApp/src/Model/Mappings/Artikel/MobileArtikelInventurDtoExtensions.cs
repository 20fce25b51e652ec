/*
 * Builds an ArtikelInventur on the shared base article mapping and adds the counting fields:
 * MengeAktuell and MengeSoll, Mhd, ChargeNummer, the subset data, the error resource and text, and
 * InvGezaehlt.
 */
using CYLATRO.WMS.Mobile.Contracts.TransferObjects.Artikel;
using CYLATRO.WMS.MobileApp.Model.Artikel;
using CYLATRO.WMS.MobileApp.Model.Mappings.Zustand;

namespace CYLATRO.WMS.MobileApp.Model.Mappings.Artikel
{
    public static class MobileArtikelInventurDtoExtensions
    {
        public static ArtikelInventur Map(this MobileArtikelInventurDto source)
        {
            var result = new ArtikelInventur();
            result.AssignValuesFrom(source.MapToArtikelWithLagerbestandInfo());
            result.MengeAktuell = source.MengeAktuell;
            result.MengeSoll = source.MengeSoll;
            result.Mhd = source.Mhd;
            result.ChargeNummer = source.ChargeNummer;
            // A null SubsetValues list stays null because of the null-conditional call; otherwise
            // each value is converted one by one, with missing keys becoming 0.
            result.SubsetValues = source.SubsetValues?.Map();
            result.SubsetNumber = source.SubsetNumber;
            result.SubsetDimensionen = source.SubsetDimensionen;
            result.ErrorRessource = source.ErrorRessource;
            result.ErrorText = source.ErrorText;
            result.InvGezaehlt = source.InvGezaehlt;
            return result;
        }
    }
}
