using CYLATRO.WMS.MobileApp.Model.BoxPlatz;
using CYLATRO.WMS.Mobile.Contracts.TransferObjects.BoxPlatz;
namespace CYLATRO.WMS.MobileApp.Model.Mappings.BoxPlatz
{
    /// <summary>
    /// Erweiterungsmethoden für die Klasse <see cref="MobileBoxPlatzAllInfoDto"/>.
    /// </summary>
    public static class MobileBoxPlatzAllInfoDtoExtensions
    {
         /// <summary>
        /// Mappt das source Objekt zum ViewModel vom Typ <see cref="BoxPlatzAllInfo"/>.
        /// </summary>
        /// <param name="source">Das zu mappende Objekt.</param>
        /// <returns>Gemapptes Objekt.</returns>
        public static BoxPlatzAllInfo Map(this MobileBoxPlatzAllInfoDto source)
        {

            // Both keys fall back to 0 when their key object is missing. A result with Key 0 or
            // WarenLagerPlatzKey 0 has no server identity. The status and the quantities are
            // passed through without being checked.
            var result = new BoxPlatzAllInfo
            {
                WarenLagerPlatzKey = source.WarenLagerPlatzKey?.kWarenLagerPlatz ?? 0,
                Bestellung = source.Bestellung,
                SollMengeInBox = source.SollMengeInBox,
                IstMengeInBox = source.IstMengeInBox,
                Status = (global::CYLATRO.WMS.MobileApp.Model.BoxPlatz.BoxPlatzStatus)source.Status,
                Zeitstempel = source.Zeitstempel,
                WarenlagerPlatz = source.WarenlagerPlatz,
                Info = (global::CYLATRO.WMS.MobileApp.Model.BoxPlatz.BoxPlatzInfo)source.Info,
                BoxPlatzId = source.BoxPlatzId,
                Key = source.BoxPlatzKey?.kBoxPlatz ?? 0
            };

            return result;
        }
    }
}
