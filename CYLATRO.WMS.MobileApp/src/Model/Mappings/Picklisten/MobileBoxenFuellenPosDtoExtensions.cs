/*
 * Maps one box-filling position from its transfer object and hands the article, the stored-article
 * entries and the box slot to their own mappers.
 */
using System.Linq;
using CYLATRO.WMS.Mobile.Contracts.TransferObjects.Picklisten;
using CYLATRO.WMS.MobileApp.Model.Mappings.Artikel;
using CYLATRO.WMS.MobileApp.Model.Picklisten;

namespace CYLATRO.WMS.MobileApp.Model.Mappings.Picklisten
{
    public static class MobileBoxenFuellenPosDtoExtensions
    {
        public static BoxenFuellenPosition Map(this MobileBoxenFuellenPosDto source)
        {
            return new BoxenFuellenPosition
            {
                MengeInBox = source.MengeInBox,
                Artikel = source.Artikel?.MapToArtikelWithLagerbestandInfo(),
                ArtikelSpeicherList = source.ArtikelSpeicherList?.Select(item => item.Map()).ToList(),
                Mhd = source.Mhd,
                Charge = source.Charge,
                Einheit = source.Einheit,
                BoxPlatz = source.BoxPlatz?.Map()
            };
        }
    }
}
