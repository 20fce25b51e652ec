using CYLATRO.WMS.MobileApp.Model.BoxPlatz;
using CYLATRO.WMS.Mobile.Contracts.TransferObjects.BoxPlatz;
using CYLATRO.WMS.Mobile.Contracts.TransferObjects.Artikel;
namespace CYLATRO.WMS.MobileApp.Model.Mappings.BoxPlatz
{
    /// <summary>
    /// Erweiterungsmethoden für die Klasse <see cref="MobileBoxPlatzArtikelDto"/>.
    /// </summary>
    public static class MobileBoxPlatzArtikelDtoExtensions
    {
         /// <summary>
        /// Mappt das source Objekt zum ViewModel vom Typ <see cref="BoxPlatzArtikel"/>.
        /// </summary>
        /// <param name="source">Das zu mappende Objekt.</param>
        /// <returns>Gemapptes Objekt.</returns>
        public static BoxPlatzArtikel Map(this MobileBoxPlatzArtikelDto source)
        {

            // The box quantities and the per-article quantities are copied side by side without
            // being compared. Key 0 means the server sent no BoxPlatzKey.
            var result = new BoxPlatzArtikel
            {

                Bestellung = source.Bestellung,
                SollMengeInBox = source.SollMengeInBox,
                IstMengeInBox = source.IstMengeInBox,
                IstMengeInBoxArtikel = source.IstMengeInBoxArtikel,
                SollMengeInBoxArtikel =source.SollMengeInBoxArtikel,
                BoxPlatzId = source.BoxPlatzId,
                Key = source.BoxPlatzKey?.kBoxPlatz ?? 0
            };

            return result;
        }
    }
}
