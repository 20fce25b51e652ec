/*
 * Copies a picking-cart transfer object into the app model, property by property.
 */
using CYLATRO.WMS.Mobile.Contracts.TransferObjects.Picklisten;
using CYLATRO.WMS.MobileApp.Model.Picklisten;

namespace CYLATRO.WMS.MobileApp.Model.Mappings.Picklisten
{
    public static class MobileKommissionierwagenDtoExtensions
    {
        public static Kommissionierwagen Map(this MobileKommissionierwagenDto source)
        {
            return new Kommissionierwagen
            {
                Name = source.Name,
                FreieBoxen = source.FreieBoxen,
                BelegteBoxen = source.BelegteBoxen,
                Key = source.KommissionierwagenKey?.kWarenLagerPlatz ?? 0,
                Color = source.Color,
                ArtikelMenge = source.ArtikelMenge,
                ArtikelMengeGepickt = source.ArtikelMengeGepickt
            };
        }
    }
}
